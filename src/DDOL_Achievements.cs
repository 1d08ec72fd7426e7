using UnityEngine;

public class DDOL_Achievements : MonoBehaviour {

	private static DDOL_Achievements instance = null;
	public static DDOL_Achievements Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// Keeps the first instance. A later copy removes itself and its object. It only survives scene
	/// loads on its own when it sits at the root, since DontDestroyOnLoad applies to root objects.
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
