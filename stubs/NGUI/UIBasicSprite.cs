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

	Type mType = Type.Simple;
	FillDirection mFillDirection = FillDirection.Radial360;
	float mFillAmount = 1f;
	bool mInvert = false;

	public Type type {
		get { return mType; }
		set { mType = value; }
	}

	public FillDirection fillDirection {
		get { return mFillDirection; }
		set { mFillDirection = value; }
	}

	/// <summary>
	/// Part of a Filled sprite that is drawn, kept within 0..1.
	/// </summary>
	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01 (value); }
	}

	/// <summary>
	/// Fill from the other end.
	/// </summary>
	public bool invert {
		get { return mInvert; }
		set { mInvert = value; }
	}
}
