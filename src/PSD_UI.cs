/*
 * Caches the NGUI virtual UI size: the height is the UIRoot's activeHeight and the width is scaled
 * to keep the screen's aspect, recomputed only when the Screen size changes.
 */
using UnityEngine;

public class PSD_UI : MonoBehaviour {

	static float r;
	static int sw;
	static int sh;

	static int w;
	static int h;

	static UIRoot uiroot;

	public static UIRoot UIRoot {
		get {
			Init ();
			return uiroot;
		}
	}

	public static float ratio {
		get {
			Init ();
			return r;
		}
	}

	public static Vector2 size;
	public static Vector2 screen_size;

	public static int width {
		get {
			Init ();
			return w;
		}
	}

	public static int height {
		get {
			Init ();
			return h;
		}
	}

	public static void Init ()
	{
		int m_w = Screen.width;
		int m_h = Screen.height;

		if (sw == m_w && sh == m_h)
			return;
		
		sw = m_w;
		sh = m_h;

		if (uiroot == null) {
			uiroot = GameObject.Find ("/Main").GetComponent<UIRoot> ();
		}

		float tr_h = uiroot.activeHeight;

		float _r = sh / tr_h;

		// Example: a 1920 by 1080 screen with activeHeight 640 gives _r 1.6875 and w =
		// ceil(1137.8) = 1138.
		float tr_w = Mathf.Ceil (sw / _r);

		w = (int)tr_w;
		h = (int)tr_h;

		r = (float)h / sh;

		size = new Vector2 (w, h);
		screen_size = new Vector2 (sw, sh);
	}

	/// <summary>
	/// W and H are copied only in Update, whereas width and height refresh on every read.
	/// </summary>
	public static int W;
	public static int H;

	void Update ()
	{
		Init ();
		W = w;
		H = h;
	}
}
