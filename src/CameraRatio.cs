using UnityEngine;

public class CameraRatio : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		// Forces a 5:3 aspect whatever the screen shape.
		GetComponent<Camera>().aspect = 1.6666666f;
	}
}
