/*
 * Each frame sizes the BoxCollider to the UIWidget and offsets its center by the pivot; a top-left
 * pivot (0,1) gives center (width/2, -height/2, z).
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class ColliderSize : MonoBehaviour
{
	public float depth = 100;
	public float z = -50;
	
	void Update() {
		UIWidget widget = SuckLess.Get<UIWidget>(gameObject);
		BoxCollider box = SuckLess.Get<BoxCollider>(gameObject);
		float px = widget.pivotOffset.x;
		float py = 1 - widget.pivotOffset.y;
		float pn = 0.5f;
		box.size = new Vector3(widget.width, widget.height, depth);
		box.center = new Vector3(widget.width * (-pn + 1 - px), -widget.height * (-pn + 1 - py), z);
	}
}
