using UnityEngine;

public class DDOL_Background : MonoBehaviour {

	public TweenAlpha blackBackground;
	
	private static DDOL_Background instance = null;
	public static DDOL_Background Instance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// First instance wins, and duplicates are destroyed along with their object. It is kept across
	/// scene loads only when it is a root object, not a child.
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
