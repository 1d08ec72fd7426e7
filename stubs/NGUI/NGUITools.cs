// Stand-in for NGUI: NGUITools, helper functions.
using UnityEngine;

public static class NGUITools {

	/// <summary>
	/// Puts the object and everything below it on that layer.
	/// </summary>
	public static void SetLayer (GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) {
			SetLayer (child.gameObject, layer);
		}
	}
}
