// Stand-in for NGUI: UIBasicSprite, the shared part of UISprite and UITexture (draw type and fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget {

	public enum Type {
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	public enum FillDirection {
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360,
	}

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;

	/// <summary>
	/// Part of a Filled sprite that is drawn, 0..1.
	/// </summary>
	public float fillAmount = 1f;

	/// <summary>
	/// Fill from the other end.
	/// </summary>
	public bool invert = false;
}
