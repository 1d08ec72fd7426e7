// Stand-in for NGUI: UILabel, a widget showing text in a bitmap font, and UIFont.
using UnityEngine;

public class UIFont : MonoBehaviour {
}

public class UILabel : UIWidget {

	string mText = "";

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont bitmapFont;

	/// <summary>
	/// Colour of the shadow or outline.
	/// </summary>
	public Color effectColor = Color.black;
}
