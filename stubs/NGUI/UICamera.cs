// Stand-in for NGUI: UICamera, which delivers touches to the objects on the layers it listens to.
using UnityEngine;

public class UICamera : MonoBehaviour {

	/// <summary>
	/// Layers whose objects receive events through this camera.
	/// </summary>
	public LayerMask eventReceiverMask = -1;

	/// <summary>
	/// True when a touch can land on go: it is active, its collider is enabled, and an active
	/// UICamera listens to its layer and has it in view (an object slid off screen gets nothing).
	/// </summary>
	public static bool CanReach (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;

		Collider c = go.GetComponent<Collider> ();
		if (c == null || !c.enabled) return false;

		int bit = 1 << go.layer;
		foreach (Object o in Object.FindObjectsOfType (typeof(UICamera))) {
			UICamera cam = o as UICamera;
			if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
			if (((int)cam.eventReceiverMask & bit) != 0 && cam.Sees (go.transform.position)) return true;
		}
		return false;
	}

	/// <summary>
	/// The view, as the layout places the screen: its top-left corner at the camera, the UIRoot's
	/// height high (the pixel height without a root) and as wide as the screen's aspect makes it.
	/// </summary>
	bool Sees (Vector3 p)
	{
		Transform t = transform;
		while (t != null && t.GetComponent<UIRoot> () == null) t = t.parent;
		float h = t != null ? t.GetComponent<UIRoot> ().activeHeight : Screen.height;
		float w = Mathf.Ceil (Screen.width * h / Screen.height);
		Vector3 c = transform.position;
		return p.x >= c.x && p.x <= c.x + w && p.y <= c.y && p.y >= c.y - h;
	}

	/// <summary>
	/// A touch pressed and released on go: OnPress(true), OnPress(false), then OnClick, each sent
	/// only while go is still active. False when the touch cannot reach it.
	/// </summary>
	public static bool Tap (GameObject go)
	{
		if (!CanReach (go)) return false;

		go.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
