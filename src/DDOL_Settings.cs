using UnityEngine;

public class DDOL_Settings : MonoBehaviour {
	
	private static DDOL_Settings instance = null;
	public static DDOL_Settings Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// First instance wins, and duplicates are destroyed. It is kept across scene loads on its own
	/// only when it has no parent.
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
