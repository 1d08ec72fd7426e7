using UnityEngine;

public class DDOL_Pause : MonoBehaviour {

	private static DDOL_Pause instance = null;
	public static DDOL_Pause Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// First instance wins, and a duplicate is destroyed with its object. It persists across scenes
	/// by itself only when it is a root.
	/// </summary>
	void Awake(){
		if (instance != null && instance != this) {
			Destroy(this); 
			Destroy(gameObject); 
			return;
		}
		else {
			instance = this;
		}
		
		// This enables the Main and its child to be a DontDestroyOnLoad object.
		// This means that whenever a new level is loaded it won't destroy the DDOL object
		if ( !transform.parent )
			DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
