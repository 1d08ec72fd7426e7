// Stand-in for NGUI: UIAtlas, a set of named sprites, and UISpriteData, one entry of it.
using UnityEngine;
using System.Collections.Generic;

public class UISpriteData {
	public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour {

	/// <summary>
	/// The sprites the atlas holds; whoever builds the scene fills it.
	/// </summary>
	public List<UISpriteData> spriteList = new List<UISpriteData> ();

	/// <summary>
	/// The entry of that name, or null when the atlas has none.
	/// </summary>
	public UISpriteData GetSprite (string name)
	{
		if (string.IsNullOrEmpty (name)) return null;
		foreach (UISpriteData s in spriteList) {
			if (s != null && s.name == name) {
				return s;
			}
		}
		return null;
	}
}
