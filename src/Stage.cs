/*
 * A base for screens that animates the alpha of the "Panel" under its "Camera" child with a Tween
 * lasting ANIM_TIME seconds.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
	public const float ANIM_TIME = 0.4f;

	public Stage()
	{}

	public virtual void OnEnter()
	{
		var panel = SuckLess.Get<UIPanel>(SuckLess.Get(this.gameObject, "Camera"), "Panel");
		var tween = SuckLess.Add<Tween>(this.gameObject);
		tween.Length = ANIM_TIME;
		// The panel alpha follows t here, and 1 - t in OnLeave.
		tween.Run += delegate(float t) 
		{
			panel.alpha = t;
		};
		tween.Init();
	}

	public virtual void OnLeave()
	{
		var panel = SuckLess.Get<UIPanel>(SuckLess.Get(this.gameObject, "Camera"), "Panel");
		var tween = SuckLess.Add<Tween>(this.gameObject);
		tween.Length = ANIM_TIME;
		tween.Run += delegate(float t) 
		{
			panel.alpha = 1 - t;
		};
		tween.Init();
	}

	public virtual void OnClosePopup()
	{}
}
