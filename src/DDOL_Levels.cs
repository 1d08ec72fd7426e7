using UnityEngine;

public class DDOL_Levels : MonoBehaviour {
	
	private static DDOL_Levels instance = null;
	public static DDOL_Levels Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// First instance wins, and duplicates destroy themselves and their object. It always calls
	/// DontDestroyOnLoad, with no check for a parent.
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
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
