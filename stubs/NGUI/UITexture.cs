// Stand-in for NGUI: UITexture, a widget showing a whole texture (or the uvRect part of it).
using UnityEngine;

public class UITexture : UIBasicSprite {

	public Texture mainTexture;

	/// <summary>
	/// Part of the texture drawn, in 0..1 texture coordinates.
	/// </summary>
	public Rect uvRect = new Rect (0f, 0f, 1f, 1f);
}
