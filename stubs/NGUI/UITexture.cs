// Stand-in for NGUI: UITexture, a widget showing a whole texture (or the uvRect part of it).
using UnityEngine;

public class UITexture : UIBasicSprite {

	Texture mTexture;
	Rect mRect = new Rect (0f, 0f, 1f, 1f);

	public Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}

	/// <summary>
	/// Part of the texture drawn, in 0..1 texture coordinates.
	/// </summary>
	public Rect uvRect {
		get { return mRect; }
		set { mRect = value; }
	}
}
