// The start: small helpers the scene builders use to create objects, screens, buttons and labels.
using System.Collections.Generic;
using UnityEngine;

public static class B
{
	/// <summary>
	/// A new object under parent (a root when parent is null), on the parent's layer.
	/// </summary>
	public static GameObject Obj(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject Obj(GameObject parent, string name, float x, float y) {
		GameObject go = Obj(parent, name);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A screen as Automata handles it: its own layer, a "Camera" child (Camera + UICamera) holding
	/// a "Panel" (UIPanel) under which the content sits. The camera draws and listens to that layer
	/// when on; Automata's screens start off and are switched by it.
	/// </summary>
	public static GameObject Screen(GameObject parent, string name, int layer, bool on = false) {
		GameObject s = Obj(parent, name);
		s.layer = layer;
		GameObject cam = Obj(s, "Camera");
		int mask = on ? 1 << layer : 0;
		cam.AddComponent<Camera>().cullingMask = mask;
		cam.AddComponent<UICamera>().eventReceiverMask = mask;
		GameObject panel = Obj(cam, "Panel");
		panel.AddComponent<UIPanel>();
		return s;
	}

	/// <summary>
	/// The "Panel" of a screen made by Screen.
	/// </summary>
	public static GameObject Panel(GameObject screen) {
		return screen.transform.Find("Camera/Panel").gameObject;
	}

	public static PSD_Layer Layer(GameObject go, float x, float y, float w, float h) {
		PSD_Layer l = go.AddComponent<PSD_Layer>();
		// PSD_Layer renames its object after this field.
		l.name = go.name;
		l.x = x;
		l.y = y;
		l.w = w;
		l.h = h;
		l.ui_width = (int)w;
		l.ui_height = (int)h;
		l.pivot = UIWidget.Pivot.TopLeft;
		return l;
	}

	/// <summary>
	/// A sprite laid out by a PSD_Layer.
	/// </summary>
	public static UISprite Sprite(GameObject parent, string name, float x = 0, float y = 0, float w = 100, float h = 60) {
		GameObject go = Obj(parent, name);
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = name;
		s.width = (int)w;
		s.height = (int)h;
		Layer(go, x, y, w, h);
		return s;
	}

	/// <summary>
	/// A sprite without layout, for objects the code moves itself.
	/// </summary>
	public static UISprite Plain(GameObject parent, string name, float w = 40, float h = 40) {
		GameObject go = Obj(parent, name);
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = name;
		s.width = (int)w;
		s.height = (int)h;
		return s;
	}

	public static UITexture Texture(GameObject parent, string name, float w = 200, float h = 120) {
		GameObject go = Obj(parent, name);
		UITexture t = go.AddComponent<UITexture>();
		t.width = (int)w;
		t.height = (int)h;
		return t;
	}

	/// <summary>
	/// A label laid out by a PSD_Layer.
	/// </summary>
	public static UILabel Label(GameObject parent, string name, string text, float x = 0, float y = 0, float w = 300, float h = 40) {
		GameObject go = Obj(parent, name);
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		l.width = (int)w;
		l.height = (int)h;
		PSD_Layer ly = Layer(go, x, y, w, h);
		ly.text = text;
		return l;
	}

	/// <summary>
	/// A button: the state sprites (normal, pressed, inactive, then the same again per
	/// state_factor) are laid out beside it under the same parent, and the button object holds
	/// RunClick, ButtonSprite with those widgets, and a BoxCollider.
	/// </summary>
	public static ButtonSprite Button(GameObject parent, string name, string sprite, int states = 3, float x = 0, float y = 0) {
		string[] suffix = { "_off", "_on", "_inactive" };
		List<UIWidget> ws = new List<UIWidget>();
		for (int i = 0; i < states; i++) {
			string n = sprite + (i < 3 ? suffix[i] : "_" + i);
			ws.Add(Sprite(parent, n, x, y, 120, 60));
		}
		return Button(parent, name, ws.ToArray(), new UIWidget[0]);
	}

	public static ButtonSprite Button(GameObject parent, string name, UIWidget[] ws, UIWidget[] more) {
		GameObject go = Obj(parent, name);
		go.AddComponent<BoxCollider>();
		ButtonSprite b = go.AddComponent<ButtonSprite>();
		b.ws = ws;
		b.more = more;
		go.AddComponent<RunClick>();
		return b;
	}

	/// <summary>
	/// A two-state toggle button (Sound, Music...): off pair then on pair, chosen by state_factor.
	/// </summary>
	public static ButtonSprite Toggle(GameObject parent, string name, string sprite) {
		UIWidget[] ws = {
			Sprite(parent, sprite + "_no_off"), Sprite(parent, sprite + "_no_on"),
			Sprite(parent, sprite + "_yes_off"), Sprite(parent, sprite + "_yes_on"),
		};
		return Button(parent, name, ws, new UIWidget[0]);
	}
}
