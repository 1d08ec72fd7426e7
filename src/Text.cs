/*
 * Scales the UILabel's transform uniformly every frame so the label fits inside size, optionally
 * capped by max_ratio, recomputing only when the text or size changes unless force_update is set.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class Text : MonoBehaviour
{
	public bool debug;
	/// <summary>
	/// Assigning any value runs FindTextSize; reading always returns false.
	/// </summary>
	public bool doItNow {
		get {
			return false;
		}
		set {
			FindTextSize();
		}
	}
	UILabel lbl;

	public bool force_update;
	public Vector2 size = new Vector2(300, 100);
	public float max_ratio = -1;
	string prev_text;
	Vector2 prev_size = Vector2.zero;

	void Init()
	{
		if (lbl != null) {
			return;
		}

		lbl = SuckLess.Get<UILabel>(gameObject);
	}
	
	void Update()
	{
		FindTextSize();
	}
	
	public void FindTextSize()
	{
		Init();
	
		string text = lbl.text;
		if (!force_update && prev_text == text && prev_size == this.size) {
			return;
		}
		prev_text = text;
		prev_size = size;

		// The cache is already updated, so a zero dimension skips scaling until the text or size
		// changes.
		if (lbl.width == 0 || lbl.height == 0) {
			return;
		}

		Vector2 relativeSize = new Vector2(1.0f / lbl.width, 1.0f / lbl.height);
		
		Vector3 target = Extend_Math.ScaleBy(size, relativeSize);
		float min = Mathf.Min(target.x, target.y);
		float max = Mathf.Max(target.x, target.y);
		
		if (max_ratio > 0) {
			if (min > max_ratio) {
				min = max_ratio;
			}
		}

		// Both axes get the smaller fit ratio: size (300,100) on a 600x100 label gives target
		// (0.5,1) and scale (0.5,0.5).
		max = min;

		if (target.x < target.y) {
			target.y = max;
			target.x = min;
		}
		else {
			target.x = max;
			target.y = min;
		}

		var newScale = new Vector3(target.x, target.y, lbl.transform.localScale.z);
		lbl.transform.localScale = newScale;

		if (debug) {
			Debug.Log("s = " + newScale + ", target = " + target + ", relativeSize = " + relativeSize + ", lbl_width = " + lbl.width + ", final_width = " + (lbl.width * newScale.x));
		}
	}
}
