/*
 * Every frame it resets this GameObject's UISprite to fully transparent, overriding any other
 * alpha change.
 */
using UnityEngine;

public class ForceAlpha : MonoBehaviour {

	void Update(){
		var sprite = gameObject.Get<UISprite>();
		sprite.alpha = 0;
	}
}
