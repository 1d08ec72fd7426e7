// The start: does the engine's part for the game. It builds a scene (Menu, the default, IG or Main),
// loads it, runs its frames and reads commands from standard input: tap, key, wait, look, quit.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	static int Main(string[] args) {
		string scene = args.Length > 0 ? args[0] : "Menu";
		if (scene != "Menu" && scene != "IG" && scene != "Main") {
			Console.WriteLine("usage: host [Menu|IG|Main [COMPONENT...]]");
			return 2;
		}

		AndroidPlugin.Core.RegisterEventHandler(new MyEventHandler());
		Host.SceneBuilder = Scenes.Build;
		Host.LoadScene(scene);

		// Components named after the scene (a tool such as Screenshot) join the scene at start.
		for (int i = 1; i < args.Length; i++) {
			Type t = typeof(Automata).Assembly.GetType(args[i]);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) {
				Console.WriteLine("start: no component " + args[i]);
				return 2;
			}
			new GameObject(args[i]).AddComponent(t);
		}
		// The first seconds: the scene starts and settles (first screen faded in, music on, coins counted up).
		Host.Wait(3);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd) {
				case "tap":
					Commands.Tap(arg);
					Step();
					break;
				case "key":
					Host.PressKey(arg);
					Step();
					break;
				case "wait":
					float seconds;
					if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
						Console.WriteLine("wait: not a number of seconds: " + arg);
						break;
					}
					Host.Wait(seconds);
					break;
				case "look":
					Commands.Look();
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command: " + cmd + " (tap NAME, key KEY, wait SECONDS, look, quit)");
					break;
			}
		}
		if (Host.QuitRequested) Console.WriteLine("[engine] quit");
		return 0;
	}

	/// <summary>
	/// One frame; when it loaded another scene, one more so that the new scene has started.
	/// </summary>
	static void Step() {
		string level = Application.loadedLevelName;
		Host.Frame();
		if (Application.loadedLevelName != level) Host.Frame();
	}
}

static class Commands
{
	/// <summary>
	/// A tap through the NGUI stand-in on the object of that name, or of that path's end ("A/B"):
	/// the first one a tap can reach.
	/// </summary>
	public static void Tap(string name) {
		string[] parts = name.Split('/');
		foreach (GameObject go in Host.AllObjects()) {
			if (!Matches(go, parts)) continue;
			if (UICamera.Tap(go)) {
				Console.WriteLine("tap: " + Path(go));
				return;
			}
		}
		Console.WriteLine("tap: nothing receives " + name);
	}

	/// <summary>
	/// go is named after the last part, and each earlier part names one of its ancestors, in order.
	/// </summary>
	static bool Matches(GameObject go, string[] parts) {
		if (go.name != parts[parts.Length - 1]) return false;
		Transform t = go.transform.parent;
		for (int i = parts.Length - 2; i >= 0; i--) {
			while (t != null && t.gameObject.name != parts[i]) t = t.parent;
			if (t == null) return false;
			t = t.parent;
		}
		return true;
	}

	static string Path(GameObject go) {
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
		return p;
	}

	/// <summary>
	/// What the screen shows: current screen and popup, the alert when shown, the visible labels of
	/// what is drawn, the buttons a tap can reach, the coins, and the sounds playing.
	/// </summary>
	public static void Look() {
		Automata a = Automata.I;
		if (a == null) {
			Console.WriteLine("screen: none");
			return;
		}
		Console.WriteLine("screen: " + NameOf(a.current));
		Console.WriteLine("popup: " + NameOf(a.popup));

		// Whatever a camera draws besides (HUD, promo, toast, rating dialog).
		List<GameObject> shown = new List<GameObject>();
		if (a.current != null) shown.Add(a.current);
		if (a.popup != null && !shown.Contains(a.popup)) shown.Add(a.popup);
		int main = shown.Count;
		GameObject alert = a.alert;
		foreach (GameObject go in Host.AllObjects()) {
			if (go.name != "Camera" || !go.activeInHierarchy) continue;
			Camera c = go.GetComponent<Camera>();
			GameObject owner = go.transform.parent != null ? go.transform.parent.gameObject : null;
			if (c == null || c.cullingMask == 0 || owner == null || owner == alert || shown.Contains(owner)) continue;
			// Nothing shows through a faded-out panel (the toast between two achievements), nor the
			// promo while it is slid out.
			Transform panel = go.transform.Find("Panel");
			UIPanel up = panel != null ? panel.GetComponent<UIPanel>() : null;
			if (up != null && up.alpha <= 0) continue;
			if (a.popupPromo != null && Below(owner).Contains(a.popupPromo.gameObject) && !a.popupPromo.isShow) continue;
			shown.Add(owner);
		}
		if (alert != null && Shows(alert)) {
			UILabel msg = Find<UILabel>(alert, "lbl_alert");
			Console.WriteLine("alert: " + (msg != null ? msg.text : ""));
			shown.Add(alert);
		}
		if (shown.Count > main) {
			List<string> names = new List<string>();
			for (int i = main; i < shown.Count; i++) names.Add(shown[i].name);
			Console.WriteLine("also shown: " + string.Join(", ", names));
		}

		foreach (GameObject s in shown) {
			foreach (GameObject go in Below(s)) {
				if (!go.activeInHierarchy) continue;
				UILabel l = go.GetComponent<UILabel>();
				if (l == null || !l.enabled || l.alpha <= 0 || string.IsNullOrEmpty(l.text)) continue;
				Console.WriteLine("  " + go.name + ": " + l.text.Replace("\n", " / "));
			}
		}

		// The slide each slideshow shows, the differences drawn on each picture of a round, and
		// the tutorial hand.
		foreach (GameObject s in shown) {
			foreach (GameObject go in Below(s)) {
				Slideshow show = go.GetComponent<Slideshow>();
				if (show != null && go.activeInHierarchy && show.current >= 0 && show.current < show.children.Count) {
					Transform slide = show.children[show.current];
					if (slide != null && slide.gameObject.activeInHierarchy) {
						UITexture tex = slide.GetComponent<UITexture>();
						string picture = tex != null && tex.mainTexture != null ? " (" + tex.mainTexture.name + ")" : "";
						Console.WriteLine("  " + go.name + " shows: " + slide.gameObject.name + picture);
					}
				}
				Tuto_Classic tuto = go.GetComponent<Tuto_Classic>();
				if (tuto != null && go.activeInHierarchy && tuto.pointer != null && tuto.toFind != null) {
					UIWidget hand = tuto.pointer.GetComponent<UIWidget>();
					if (hand != null && hand.alpha > 0) Console.WriteLine("  tutorial hand points at: " + Path(tuto.toFind));
				}
				// The HUD's marks: a found one by its colour, one still to find as "o".
				if (go.name == "Marks" && go.activeInHierarchy && go.transform.childCount > 0) {
					List<string> marks = new List<string>();
					for (int i = 0; go.transform.Find("M" + i) != null; i++) {
						UISprite f = Find<UISprite>(go, "F" + i), m = Find<UISprite>(go, "M" + i);
						if (f != null && f.gameObject.activeInHierarchy && f.alpha > 0) marks.Add(f.spriteName.Replace("ingame_spot_", "").Replace("_on", ""));
						else if (m != null && m.gameObject.activeInHierarchy && m.alpha > 0) marks.Add("o");
					}
					Console.WriteLine("  marks: " + (marks.Count > 0 ? string.Join(", ", marks) : "none"));
				}
				if (!go.activeInHierarchy || !go.name.StartsWith("Picture ")) continue;
				UIPanel pp = go.GetComponent<UIPanel>();
				if (pp != null && pp.alpha <= 0) {
					Console.WriteLine("  " + go.name + " hidden");
					continue;
				}
				List<string> drawn = new List<string>();
				foreach (GameObject spot in Below(go)) {
					UIWidget w = spot.GetComponent<UIWidget>();
					if (spot.name.StartsWith("spot_") && spot.activeInHierarchy && w != null && w.alpha > 0) drawn.Add(spot.name);
				}
				Console.WriteLine("  " + go.name + " draws: " + (drawn.Count > 0 ? string.Join(", ", drawn) : "no spot"));
			}
		}
		// The marker that says a picture of the shop is affordable.
		GameObject marker = a.shopIndice != null ? a.shopIndice.gameObject : null;
		if (marker != null && marker.activeInHierarchy && a.shopIndice.alpha > 0 && shown.Exists(x => Below(x).Contains(marker))) {
			Console.WriteLine("  shop marker shown");
		}

		List<string> buttons = new List<string>();
		foreach (GameObject go in Host.AllObjects()) {
			if (UICamera.CanReach(go)) buttons.Add(go.name + Look(go.GetComponent<ButtonSprite>()));
		}
		Console.WriteLine("buttons: " + string.Join(", ", buttons));
		if (Pref.I != null && Pref.I.Money != null) Console.WriteLine("coins: " + Pref.I.Money.Value);

		List<string> music = new List<string>();
		List<string> sounds = new List<string>();
		// A track fading out is on its way to silence: it no longer counts as playing.
		List<AudioSource> fading = new List<AudioSource>();
		if (SoundEventManager.I != null) {
			foreach (SoundEventManager.SoundCfg c in SoundEventManager.I.clips) {
				if (c.fade != 0) fading.Add(c.source);
			}
		}
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))) {
			AudioSource s = (AudioSource)o;
			if (!s.isPlaying || s.clip == null || fading.Contains(s)) continue;
			(s.loop ? music : sounds).Add(s.clip.name);
		}
		Console.WriteLine("music: " + (music.Count > 0 ? string.Join(", ", music) : "none"));
		Console.WriteLine("sounds: " + (sounds.Count > 0 ? string.Join(", ", sounds) : "none"));
	}

	/// <summary>
	/// How a button looks when it is not plain: pressed (a chosen radio button or tab), inactive, or
	/// the sprite its state_factor shows (Sound on or off, hints left).
	/// </summary>
	static string Look(ButtonSprite b) {
		if (b == null || b.ws == null) return "";
		// State -1 draws none of its sprites (Home's two service buttons swap this way).
		if (b.state < 0) return " (hidden)";
		if (b.state == 1) return " (pressed)";
		if (b.state == 2) return " (inactive)";
		if (b.ws.Length < 4) return "";
		foreach (UIWidget w in b.ws) {
			if (w != null && w.gameObject.activeInHierarchy && w.alpha > 0) return " (" + w.gameObject.name + ")";
		}
		return "";
	}

	static string NameOf(GameObject go) {
		return go != null ? go.name : "none";
	}

	/// <summary>
	/// The alert shows while its camera draws its layer.
	/// </summary>
	static bool Shows(GameObject screen) {
		Transform cam = screen.transform.Find("Camera");
		if (cam == null || !cam.gameObject.activeInHierarchy) return false;
		Camera c = cam.GetComponent<Camera>();
		return c != null && c.cullingMask != 0;
	}

	static List<GameObject> Below(GameObject root) {
		List<GameObject> list = new List<GameObject>();
		Add(root.transform, list);
		return list;
	}

	static void Add(Transform t, List<GameObject> list) {
		list.Add(t.gameObject);
		foreach (Transform c in t) Add(c, list);
	}

	static T Find<T>(GameObject root, string name) where T : Component {
		foreach (GameObject go in Below(root)) {
			if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
		}
		return null;
	}
}
