// Stand-in for NGUI: UISprite, a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite {

	public UIAtlas atlas;
	public string spriteName;
}
