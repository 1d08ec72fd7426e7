// Stand-in for NGUI: UIPanel, which groups the widgets below it under one alpha and clip region.
using UnityEngine;

public class UIPanel : MonoBehaviour {

	float mAlpha = 1f;

	/// <summary>
	/// Multiplies the alpha of every widget below; kept within 0..1.
	/// </summary>
	public float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01 (value); }
	}

	/// <summary>
	/// Clip rectangle as (centre x, centre y, width, height).
	/// </summary>
	public Vector4 baseClipRegion = new Vector4 (0f, 0f, 300f, 200f);
}
