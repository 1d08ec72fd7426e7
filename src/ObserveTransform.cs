/*
 * Copies the transform's local position into pos whenever it changes, in both Update and
 * LateUpdate.
 */
using UnityEngine;

public class ObserveTransform : MonoBehaviour {

	Vector3 pos;
	Vector3 scale;

	void Update () {
		Vector3 vec = transform.localPosition;
		if( vec != pos ) {
			pos = vec;
		}
	}

	void LateUpdate () {
		Vector3 vec = transform.localPosition;
		if( vec != pos ) {
			pos = vec;
		}
	}

}
