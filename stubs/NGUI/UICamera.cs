// Stand-in for NGUI: UICamera, which delivers touches to the objects on the layers it listens to.
using UnityEngine;

public class UICamera : MonoBehaviour {

	/// <summary>
	/// Layers whose objects receive events through this camera.
	/// </summary>
	public LayerMask eventReceiverMask = -1;

	/// <summary>
	/// True when a touch can land on go: it is active, its collider is enabled, and an active
	/// UICamera listens to its layer.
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
			if (((int)cam.eventReceiverMask & bit) != 0) return true;
		}
		return false;
	}

	/// <summary>
	/// A touch pressed and released on go: OnPress(true), OnPress(false), then OnClick, each sent
	/// only while go is still active. False when the touch cannot reach it.
	/// </summary>
	public static bool Tap (GameObject go)
	{
		if (!CanReach (go)) return false;

		Notify (go, "OnPress", true);
		Notify (go, "OnPress", false);
		Notify (go, "OnClick", null);
		return true;
	}

	static void Notify (GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) {
			go.SendMessage (funcName, SendMessageOptions.DontRequireReceiver);
		} else {
			go.SendMessage (funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
