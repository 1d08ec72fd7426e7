/*
 * Each frame stores the full UI size as the root's real_screen and a reduced size as its screen.
 * The height loses height_fix when Ads.I.visible is 1 and small_height_fix otherwise, then
 * ads_width_fix is taken from the width and an aspect-scaled share of it from the height; for
 * example, 100 on a 1067 by 640 size removes 59.
 */
using UnityEngine;

public class PSD_ScreenSize : MonoBehaviour {
	public int height_fix;
	public int small_height_fix;
	public int ads_width_fix;

	void Start () {
		Update ();
	}

	void Update () {
		int w = PSD_UI.width;
		int h = PSD_UI.height;

		PSD_Import root = gameObject.Get<PSD_Import> ();
		root.real_screen = new Vector2 (w, h);

		if (Ads.I.visible == 1) {
			h -= height_fix;
		} else {
			h -= small_height_fix;
		}

		w -= ads_width_fix;
		h -= ads_width_fix * PSD_UI.height / PSD_UI.width;

		root.screen = new Vector2 (w, h);
	}
}
