using UnityEngine;
using System;

/// <summary>
/// An int kept in PlayerPrefs under key; the scene sets the key and the default.
/// </summary>
[Serializable]
public class PlayerPreference
{
	public string key;
	public int defaultValue;

	public PlayerPreference() {
	}

	public PlayerPreference(string key, int defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public int val {
		get { return PlayerPrefs.GetInt(key, defaultValue); }
		set {
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}
	}
}

/// <summary>
/// A bool kept in PlayerPrefs under key (stored as 1 or 0); the scene sets the key and the
/// default.
/// </summary>
[Serializable]
public class PlayerPreferenceBool
{
	public string key;
	public bool defaultValue;

	public PlayerPreferenceBool() {
	}

	public PlayerPreferenceBool(string key, bool defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public bool val {
		get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		set {
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
