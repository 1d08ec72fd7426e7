/*
 * Holds the bitmap font that PSD_Layer labels use; each constructed instance replaces the static
 * I.
 */
using UnityEngine;

public class FontRef : MonoBehaviour {

	public static FontRef I;

	public FontRef ()
	{
		I = this;
	}
	public UIFont font;

}
