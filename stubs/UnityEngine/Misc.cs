// Stand-in for the Unity engine (UnityEngine): log, player prefs in a file, resources, camera, collider, assets
// and attributes; also UnityEngine.Advertisements (ShowResult) and an empty UnityEngine.UI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		/// <summary>
		/// This prints on standard output exactly as Log does, with no warning mark, whereas Unity
		/// logs it as a warning.
		/// </summary>
		public static void LogWarning(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	// Kept in the file named by GAME_PREFS (default game.prefs), one `key<TAB>type<TAB>value` line each.
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_PREFS");
				return string.IsNullOrEmpty(path) ? "game.prefs" : path;
			}
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath)) {
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string key = Unescape(f[0]), text = Unescape(f[2]);
					if (f[1] == "int") values[key] = int.Parse(text);
					else values[key] = text;
				}
				return values;
			}
		}

		internal static void Forget() {
			values = null;
		}

		public static int GetInt(string key, int defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		/// <summary>
		/// Each set rewrites the whole prefs file at once, whereas Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
			Save();
		}

		public static void Save() {
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values) {
				string type = pair.Value is int ? "int" : "string";
				text.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
			}
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else {
					b.Append(c);
				}
			}
			return b.ToString();
		}
	}

	// Reads Resources/<path>.* beside the running assembly; missing art is a blank placeholder named after the path.
	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset = null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
				if (Directory.Exists(dir)) {
					foreach (string file in Directory.GetFiles(dir, name + ".*")) {
						TextAsset text = new TextAsset();
						text.text = File.ReadAllText(file);
						asset = text;
						break;
					}
				}
			} else if (systemTypeInstance == typeof(AudioClip)) {
				asset = new AudioClip();
			} else if (systemTypeInstance == typeof(Texture)) {
				asset = new Texture();
			}
			if (asset != null) asset.name = name;
			return asset;
		}
	}

	public static class GL {
		/// <summary>
		/// The body is empty, so nothing is cleared, whereas Unity clears the current render
		/// target.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) {
		}
	}

	public class Texture : Object {
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public sealed class Camera : Behaviour {
		public int cullingMask = -1;
		public float aspect;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public sealed class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public sealed class RequireComponent : Attribute {
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}

	public sealed class ExecuteInEditMode : Attribute {
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
}

namespace UnityEngine.UI {
}
