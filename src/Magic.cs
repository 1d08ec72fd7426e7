using UnityEngine;

/// <summary>
/// Shared state of the object SaveObjects.magic names: whether a button is being pressed.
/// </summary>
public class Magic : MonoBehaviour
{
	public static Magic I;

	public bool pressing;

	void Awake() {
		// The first one stays; a copy brought by a later scene is left unused.
		if (I == null) I = this;
	}
}
