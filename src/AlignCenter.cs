/*
 * Runs every frame, in the editor too. It gives every child the same local x, (PSD_UI.width -
 * widest child) / 2, so the widest child is centred.
 */
using UnityEngine;
using Extend;

[ExecuteInEditMode]
public class AlignCenter : MonoBehaviour {
	void Update () {
		Vector3 size = ChildrenSize ();
		Vector3 tp = new Vector3(PSD_UI.width, PSD_UI.height, 0f);
		tp -= size;
		tp *= 0.5f;
		float tx = tp.x;
		
		foreach(Transform tfm in transform){
			tfm.localPosition = new Vector3(tx , tfm.localPosition.y , tfm.localPosition.z);
		}
	}
	/// <summary>
	/// Takes the maximum of the child sizes on each axis rather than their sum. It returns zero
	/// when there are no children.
	/// </summary>
	private Vector3 ChildrenSize(){
		Vector3 max = Vector3.zero;
		foreach(Transform tfm in this.transform){
			Vector3 s =tfm.gameObject.Size();
			max.x = Mathf.Max(max.x, s.x);
			max.y = Mathf.Max(max.y, s.y);
			max.z = Mathf.Max(max.z, s.z);
		}
		return max;
	}
}
