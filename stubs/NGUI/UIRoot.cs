// Stand-in for NGUI: UIRoot, the top of the interface, which fixes its virtual height.
using UnityEngine;

public class UIRoot : MonoBehaviour {

	/// <summary>
	/// Height of the screen in interface units, whatever the pixel height (a setting of the scene).
	/// </summary>
	public int activeHeight = 720;
}
