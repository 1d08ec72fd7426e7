// Stand-in for NGUI: UIDragObject, which lets a touch drag an object about.
using UnityEngine;

public class UIDragObject : MonoBehaviour {

	/// <summary>
	/// Keep the dragged content within its panel's clip region.
	/// </summary>
	public bool restrictWithinPanel = false;
}
