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

	/// <summary>
	/// The whole tint; alpha lives in its a channel.
	/// </summary>
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	/// <summary>
	/// Which point of the rectangle sits on the transform's position.
	/// </summary>
	public Pivot pivot = Pivot.Center;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// The pivot as a fraction of the size, y up: (0,0) bottom-left, (0.5,0.5) centre, (1,1) top-right.
	/// </summary>
	public Vector2 pivotOffset {
		get {
			int p = (int)pivot;
			float x = (p % 3) * 0.5f;
			float y = 1f - (p / 3) * 0.5f;
			return new Vector2 (x, y);
		}
	}
}
