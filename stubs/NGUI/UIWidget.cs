// Stand-in for NGUI: UIWidget, the base of every drawn element (size, depth, pivot, colour and alpha).
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public enum Pivot {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mWidth = 100;
	int mHeight = 100;
	int mDepth = 0;

	/// <summary>
	/// The whole tint; alpha lives in its a channel.
	/// </summary>
	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width {
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height {
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Which point of the rectangle sits on the transform's position.
	/// </summary>
	public Pivot pivot {
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>
	/// The pivot as a fraction of the size, y up: (0,0) bottom-left, (0.5,0.5) centre, (1,1) top-right.
	/// </summary>
	public Vector2 pivotOffset {
		get {
			int p = (int)mPivot;
			float x = (p % 3) * 0.5f;
			float y = 1f - (p / 3) * 0.5f;
			return new Vector2 (x, y);
		}
	}
}
