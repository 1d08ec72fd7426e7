using UnityEngine;

/// <summary>
/// Holds the current game mode choice between scenes. It defaults to a target of 6 and a 1.7 zoom.
/// </summary>
public class DDOL_Mode : MonoBehaviour {
	
	public int target_nb = 6;
	public Mode mode = new Mode_Classic();
	public float zoom_x = 1.7f;
	
	public int difficultyID;
	public int modeID;

    public bool useUnityAds;

	private static DDOL_Mode instance = null;
	public static DDOL_Mode Instance 
	{
		get { return instance; }
	} 
	
	/// <summary>
	/// First instance wins, and duplicates are destroyed. It persists only as a root object. When
	/// parented, its survival depends on its parent.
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
