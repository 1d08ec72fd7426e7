using UnityEngine;

public class DDOL_Sound : MonoBehaviour {
	
	private static DDOL_Sound instance = null;
	public static DDOL_Sound Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// First instance wins, and duplicates destroy themselves and their object. It always requests
	/// DontDestroyOnLoad, whatever its parent.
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
