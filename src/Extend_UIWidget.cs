/*
 * Computes local-space corners and sizes of NGUI widgets, scaled by each transform's localScale.
 * The UIWidget versions place a corner from the widget's pivot. The GameObject versions use the
 * object's own widget if it has one, and otherwise merge the corners of its descendants. The array
 * versions merge the corners of each widget in the array. Merging keeps the smallest x and largest
 * y for the top-left and the opposite for the bottom-right, UISize subtracts the two corners, and
 * results are null when no widget is found or the array is empty.
 */
using UnityEngine;

public static class Extend_UIWidget
{
	/// <summary>
	/// The code treats pivotOffset as fractions measured from the left and bottom edges, so the
	/// top-left lies pivot.x widths to the left and 1 - pivot.y heights up. Example: position
	/// (10,20), scale 1, size 100 by 40 and pivot offset (0.5,0.5) give (-40,40).
	/// </summary>
	public static Vector2 TopLeft (this UIWidget w, bool debug = false)
	{
		float x = 0;
		float y = 0;

		Transform t = w.transform;
		Vector3 local_pos = t.localPosition;
		Vector3 local_scale = t.localScale;

		Vector2 pivot = w.pivotOffset;
		x = - pivot.x;
		y = 1f - pivot.y;

		Vector2 vec = new Vector2 (
			local_pos.x + x * local_scale.x * w.width,
			local_pos.y + y * local_scale.y * w.height
		);

		if( debug ) {
			Debug.Log( "TL vec: "+vec+" [w="+w.width+",h="+ w.height +"] " + pivot );
		}

		return vec;
	}

	/// <summary>
	/// Mirror of TopLeft: the corner lies 1 - pivot.x widths to the right and pivot.y heights down,
	/// so the same widget gives (60,0).
	/// </summary>
	public static Vector2 BottomRight (this UIWidget w, bool debug = false)
	{
		float x = 0;
		float y = 0;

		Transform t = w.transform;
		Vector3 local_pos = t.localPosition;
		Vector3 local_scale = t.localScale;

		Vector2 pivot = w.pivotOffset;
		x = 1 - pivot.x;
		y = -pivot.y;

		Vector2 vec = new Vector2 (
			local_pos.x + x * local_scale.x * w.width,
			local_pos.y + y * local_scale.y * w.height
		);

		if( debug ) {
			Debug.Log( "BR vec: "+vec+" [w="+w.width+",h="+ w.height +"] " + pivot );
		}

		return vec;
	}

	public static Vector2 UISize (this UIWidget w)
	{
		return new Vector2 (
			w.transform.localScale.x * w.width,
			w.transform.localScale.y * w.height
		);
	}

	/// <summary>
	/// A widget on this object stops the descent, so its children are not merged in.
	/// </summary>
	public static Vector2? TopLeft (this GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget> ();
		if (w != null) {
			return w.TopLeft ();
		}

		Vector2? vec = null;

		foreach( Transform t in g.transform ) {//recursive call. 
			Vector2? vv = t.gameObject.TopLeft ();
			if( ! vv.HasValue ) continue;

			if( ! vec.HasValue ) {
				vec = vv;
				continue;
			}

			// Children are merged in this object's own units, as in BottomRight.
			Vector2 v = vv.Value;

			Vector2 _t = vec.Value;
			_t.x = Mathf.Min( _t.x, v.x );
			_t.y = Mathf.Max( _t.y, v.y );

			vec = _t;
		}

		return vec;
	}

	/// <summary>
	/// Children are merged without any parent scale here, as in TopLeft.
	/// </summary>
	public static Vector2? BottomRight (this GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget> ();
		if (w != null) {
			return w.BottomRight ();
		}

		Vector2? vec = null;

		foreach( Transform t in g.transform ) {//recursive call. 
			Vector2? vv = t.gameObject.BottomRight ();
			if( ! vv.HasValue ) continue;
			if( ! vec.HasValue ) {
				vec = vv;
				continue;
			}

			Vector2 v = vv.Value;
			Vector2 _t = vec.Value;

			_t.x = Mathf.Max( _t.x, v.x );
			_t.y = Mathf.Min( _t.y, v.y );

			vec = _t;
		}

		return vec;
	}

	public static Vector2? UISize (this GameObject g, bool debug = false)
	{
		Vector2? topleft = g.TopLeft ();

		Vector2? bottomright = g.BottomRight ();

		if( ! topleft.HasValue ) return null;
		if( ! bottomright.HasValue ) return null;

		if( debug ) {
			Debug.Log( "topleft: " + topleft );
			Debug.Log( "bottomright: " + bottomright );
		}

		// Width is right minus left; height is top minus bottom because y grows upward.
		return new Vector2( bottomright.Value.x - topleft.Value.x, topleft.Value.y - bottomright.Value.y );;
	}


	public static Vector2? UISize (this UIWidget[] gs, bool debug = false)
	{
		Vector2? topleft = gs.TopLeft (debug);
		Vector2? bottomright = gs.BottomRight (debug);

		if( debug ) {
			Debug.Log( "topleft: " + topleft );
			Debug.Log( "bottomright: " + bottomright );
		}


		if( ! topleft.HasValue ) return null;
		if( ! bottomright.HasValue ) return null;

		Vector2 pt = topleft.Value;
		Vector2 pb = bottomright.Value;

		return new Vector2( pb.x - pt.x, pt.y - pb.y );
	}

	/// <summary>
	/// An empty array leaves vec unset and yields null; debug is passed on to each widget's log.
	/// </summary>
	public static Vector2? TopLeft (this UIWidget[] gs, bool debug = false)
	{
		Vector2? vec = null;

		foreach( UIWidget g in gs ) {
			Vector2 v = g.TopLeft (debug);
			if( ! vec.HasValue ) {
				vec = v;
			} else {
				Vector2 current = vec.Value;
				current.x = Mathf.Min( current.x, v.x );
				current.y = Mathf.Max( current.y, v.y );

				vec = current;
			}
		}

		if( ! vec.HasValue ) return null;
		return vec.Value;
	}

	public static Vector2? BottomRight (this UIWidget[] gs, bool debug = false)
	{
		Vector2? vec = null;

		foreach( UIWidget g in gs ) {
			Vector2 v = g.BottomRight (debug);
			if( ! vec.HasValue ) {
				vec = v;
			} else {
				Vector2 current = vec.Value;
				current.x = Mathf.Max( current.x, v.x );
				current.y = Mathf.Min( current.y, v.y );

				vec = current;
			}
		}

		if( ! vec.HasValue ) return null;
		return vec.Value;
	}
}
