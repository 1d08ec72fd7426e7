using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts: translate[key] is the text for key from the strings file in Resources, or the
/// key itself when the file has none.
/// </summary>
public static class TextManager
{
	public const string file = "strings";

	public static readonly Table translate = new Table();

	/// <summary>
	/// Loaded on first use from plain "key=value" lines; blank lines and lines starting with '#'
	/// are skipped, and the first '=' ends the key.
	/// </summary>
	public class Table
	{
		Dictionary<string, string> texts;

		public string this[string key] {
			get {
				if (texts == null) Load();
				string text;
				if (key != null && texts.TryGetValue(key, out text)) return text;
				return key;
			}
		}

		void Load() {
			texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load(file, typeof(TextAsset)) as TextAsset;
			if (asset == null) {
				Debug.LogWarning("TextManager: no " + file + " text in Resources");
				return;
			}
			foreach (string raw in asset.text.Split('\n')) {
				string line = raw.TrimEnd('\r');
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				int eq = line.IndexOf('=');
				if (eq <= 0) continue;
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
			}
		}
	}
}
