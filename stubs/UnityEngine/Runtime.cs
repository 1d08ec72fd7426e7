// Stand-in for the Unity engine (UnityEngine): the player loop (scene load, frames, lifecycle calls, coroutines),
// the clock, input, screen and application, driven by the start through UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Every Unity message reaches a component only through Call below, which catches and prints
	/// its exceptions, so one failing Awake, Update or coroutine never stops the frame.
	/// </summary>
	public static class Host {
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyLater = new List<Object>();
		internal static List<Component> buildList = new List<Component>();
		internal static bool building;
		internal static bool endOfFrame;
		internal static int frameCount;
		internal static int fixedSteps;
		internal static string levelToLoad;
		internal static HashSet<string> keys = new HashSet<string>();
		internal static HashSet<string> keysNext = new HashSet<string>();

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static void LoadScene(string name) {
			Application.loadedLevelName = name;
			buildList = new List<Component>();
			building = true;
			try {
				if (SceneBuilder != null) SceneBuilder(name);
			} finally {
				building = false;
			}
			foreach (Component c in buildList) {
				if (!c.destroyed && c.go.activeInHierarchy) Awaken(c);
			}
			buildList.Clear();
			// Objects destroyed while the scene wakes are gone before its first frame (they get no Start).
			DestroyPending();
		}

		public static void Frame() {
			frameCount++;
			keys = keysNext;
			keysNext = new HashSet<string>();
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components) {
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			foreach (MonoBehaviour b in list) {
				if (b.running && !b.destroyed && !b.started && !Doomed(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			while ((fixedSteps + 1) * (double)Time.fixedDeltaTime <= Time.time + 1e-6) {
				fixedSteps++;
				Each(list, "FixedUpdate");
			}
			Each(list, "Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (Ready(co)) Step(co);
			}
			Each(list, "LateUpdate");
			endOfFrame = true;
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!co.done && co.wait is WaitForEndOfFrame && co.endFrame <= frameCount) Step(co);
			}
			endOfFrame = false;
			coroutines.RemoveAll(co => co.done);
			DestroyPending();
			keys.Clear();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject root in roots.ToArray()) {
					if (!root.keepOnLoad) DestroyNow(root);
				}
				LoadScene(level);
			}
		}

		static void DestroyPending() {
			while (destroyLater.Count > 0) {
				Object[] dead = destroyLater.ToArray();
				destroyLater.Clear();
				foreach (Object o in dead) DestroyNow(o);
			}
		}

		static void Each(List<MonoBehaviour> list, string method) {
			foreach (MonoBehaviour b in list) {
				if (b.running && b.started && !b.destroyed && !Doomed(b)) Call(b, method);
			}
		}

		// A component whose destruction is pending (asked for between frames, by a tap) is as good as gone.
		static bool Doomed(Component c) {
			if (destroyLater.Count == 0) return false;
			if (destroyLater.Contains(c)) return true;
			for (Transform t = c.go.transform; t != null; t = t.parent) {
				if (destroyLater.Contains(t.go)) return true;
			}
			return false;
		}

		public static void Wait(float seconds) {
			int n = (int)Math.Round(seconds * 30);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void PressKey(string key) {
			keysNext.Add(key.ToLowerInvariant());
		}

		public static IEnumerable<GameObject> AllObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots) AddTree(root, list);
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform c in go.transform.children) AddTree(c.go, list);
		}

		public static void Reset() {
			foreach (GameObject go in AllObjects()) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			roots.Clear();
			components.Clear();
			coroutines.Clear();
			destroyLater.Clear();
			buildList.Clear();
			keys.Clear();
			keysNext.Clear();
			building = false;
			frameCount = 0;
			fixedSteps = 0;
			levelToLoad = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Screen.width = Screen.DefaultWidth;
			Screen.height = Screen.DefaultHeight;
			PlayerPrefs.Forget();
		}

		// Lifecycle.

		internal static void Awaken(Component c) {
			if (c.destroyed) return;
			if (!c.awoken) {
				c.awoken = true;
				if (c is MonoBehaviour) Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.running && !b.destroyed && b.go.activeInHierarchy) {
				b.running = true;
				Call(b, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool was) {
			if (building) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Wake(go);
			if (was && !now) Sleep(go);
		}

		static void Wake(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy) Awaken(c);
			}
			foreach (Transform t in go.transform.children.ToArray()) {
				if (t.go.activeSelf && t.go.activeInHierarchy) Wake(t.go);
			}
		}

		static void Sleep(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b != null && b.running) {
					b.running = false;
					Call(b, "OnDisable");
				}
				if (c is MonoBehaviour) StopAll(c);
			}
			foreach (Transform t in go.transform.children.ToArray()) {
				if (t.go.activeSelf) Sleep(t.go);
			}
		}

		static void StopAll(Component c) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == (object)c) co.done = true;
			}
		}

		internal static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject) {
				GameObject go = (GameObject)o;
				if (go.activeInHierarchy) Sleep(go);
				Kill(go);
				Transform p = go.transform.parentRaw;
				if (ReferenceEquals(p, null)) roots.Remove(go);
				else p.children.Remove(go.transform);
			} else if (o is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			} else if (o is Component) {
				Component c = (Component)o;
				Behaviour b = c as Behaviour;
				if (b != null && b.running) {
					b.running = false;
					Call(b, "OnDisable");
				}
				if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				c.destroyed = true;
				StopAll(c);
				c.go.components.Remove(c);
				components.Remove(c);
			} else {
				o.destroyed = true;
			}
		}

		static void Kill(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				c.destroyed = true;
				StopAll(c);
				components.Remove(c);
			}
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.go);
			go.destroyed = true;
		}

		// Calls by name: a method of the component's class or a base class, public or private, with 0 or 1 argument.

		internal static MethodInfo Find(Type type, string name, bool withArg) {
			(Type, string, bool) key = (type, name, withArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(All)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (found == null || (n == 1) == withArg) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		// An engine message (Awake, Update, ...): only a method without parameters receives it.
		internal static object Call(Component c, string name) {
			MethodInfo m = Find(c.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return null;
			return Call(c, name, null, false);
		}

		internal static object Call(Component c, string name, object arg, bool withArg) {
			MethodInfo m = Find(c.GetType(), name, withArg);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			try {
				if (ps.Length == 1) {
					Type pt = ps[0].ParameterType;
					if (arg != null && !pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt);
					args[0] = arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
				}
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Report(c, name, e.InnerException);
			} catch (Exception e) {
				Report(c, name, e);
			}
			return null;
		}

		static void Report(Component c, string name, Exception e) {
			Console.Error.WriteLine("[engine] exception in " + c.GetType().Name + "." + name + " on '" + c.go.name + "': " + e);
		}

		// Coroutines.

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.go.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co) {
			if (co.done) return false;
			if (co.frame >= frameCount) return false;
			object w = co.wait;
			if (w is WaitForSeconds) return Time.time >= co.until - 1e-4f;
			if (w is WaitForEndOfFrame) return false;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		static void Step(Coroutine co) {
			if (co.owner.destroyed) {
				co.done = true;
				return;
			}
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Report(co.owner, co.methodName ?? "coroutine", e);
				more = false;
			}
			if (co.done) return;
			if (!more) {
				co.done = true;
				return;
			}
			object w = co.routine.Current;
			co.frame = frameCount;
			co.wait = w;
			if (w is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)w).seconds;
			if (w is WaitForEndOfFrame) co.endFrame = endOfFrame ? frameCount + 1 : frameCount;
		}

		// Copies of objects.

		// Every caller copies a GameObject (with its children and components).
		internal static Object Instantiate(Object original) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// A Component passed as original fails this cast, unlike Unity, which copies the
			// component's whole GameObject and returns the matching component of the copy.
			GameObject source = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			if (!building && root.activeInHierarchy) Wake(root);
			return root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.SetActiveRaw(source.activeSelf);
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (!ReferenceEquals(parent, null)) {
				roots.Remove(go);
				t.parentRaw = parent;
				parent.children.Add(t);
			}
			map[source] = go;
			map[source.transform] = t;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)copy).SetEnabledRaw(((Behaviour)c).enabled);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.go, t, map);
			return go;
		}

		// A field that points into the copied tree points into the copy; arrays and lists are copied
		// (their entries likewise); any other value is shared.
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				// Every instance field except delegates is copied here, private and non-serialized
				// ones too, unlike Unity, which carries over only serialized fields.
				foreach (FieldInfo f in t.GetFields(All)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
		}

		static object Copy(object v, Dictionary<object, object> map) {
			object r;
			if (v == null) return null;
			if (map.TryGetValue(v, out r)) return r;
			Array a = v as Array;
			if (a != null && a.Rank == 1) {
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Copy(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) c.Add(Copy(e, map));
				return c;
			}
			return v;
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int frame;
		internal int endFrame;
		internal float until;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public static class Time {
		public static float time {
			// Time moves only with frames here, at a fixed 30 per second (frame 45 reads 1.5),
			// unlike Unity, where it follows the real clock.
			get { return (float)(Host.frameCount / 30.0); }
		}

		public static float deltaTime {
			// Always 1/30 here, unlike Unity, where it is the measured length of the last frame.
			get { return 1f / 30f; }
		}

		public static float fixedDeltaTime = 0.02f;

		public static float fixedTime {
			get { return (float)(Host.fixedSteps * (double)fixedDeltaTime); }
		}
	}

	/// <summary>
	/// Only three keys exist in this stub; their values match Unity's.
	/// </summary>
	public enum KeyCode { Escape = 27, A = 97, Keypad1 = 257 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Host.keys.Contains(key.ToString().ToLowerInvariant());
		}

		/// <summary>
		/// Reads the same set of keys pressed this frame as GetKeyDown, so it is true on the press
		/// frame, unlike Unity, where it is true on the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(string name) {
			return Host.keys.Contains(name.ToLowerInvariant());
		}
	}

	public static class Screen {
		// A 7-inch tablet in landscape: 1280x800 at 216 dpi.
		internal const int DefaultWidth = 1280;
		internal const int DefaultHeight = 800;

		public static int width = DefaultWidth;
		public static int height = DefaultHeight;
		public static float dpi = 216f;

		/// <summary>
		/// The fullscreen argument is ignored here, while Unity also switches fullscreen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application {
		public static bool isPlaying = true;
		public static string loadedLevelName = "";

		public static string dataPath {
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
		}

		public static void LoadLevel(string name) {
			Host.levelToLoad = name;
		}

		public static void Quit() {
			// Only raises a flag for the host to read, unlike Unity, where Quit closes the player.
			Host.QuitRequested = true;
		}

		public static void OpenURL(string url) {
			// Prints the address instead of opening it as Unity does.
			Console.WriteLine("[engine] open url " + url);
		}

		// A blank (black) greyscale PNG of the screen size times superSize.
		public static void CaptureScreenshot(string filename, int superSize) {
			// Unity saves the rendered image; nothing is rendered here, so every pixel is zero
			// whatever the scene shows.
			int f = Math.Max(1, superSize);
			int w = Screen.width * f, h = Screen.height * f;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				byte[] row = new byte[w + 1];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			using (FileStream file = File.Create(filename)) {
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] ihdr = new byte[13];
				Put(ihdr, 0, (uint)w);
				Put(ihdr, 4, (uint)h);
				ihdr[8] = 8;
				Chunk(file, "IHDR", ihdr);
				Chunk(file, "IDAT", raw.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
		}

		static void Put(byte[] b, int at, uint v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data) {
			byte[] head = new byte[8];
			Put(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			Put(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}
	}
}
