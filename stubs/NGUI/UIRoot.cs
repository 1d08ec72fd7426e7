// Stand-in for NGUI: UIRoot, the top of the interface, which fixes its virtual height.
using UnityEngine;

public class UIRoot : MonoBehaviour {

	public int manualHeight = 720;

	/// <summary>
	/// Height of the screen in interface units, whatever the pixel height.
	/// </summary>
	public int activeHeight {
		get { return manualHeight; }
	}
}
