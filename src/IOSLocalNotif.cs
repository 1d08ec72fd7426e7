/*
 * Persistent singleton that calls createNotifs in Awake and again each time the app resumes.
 * createNotifs returns early while PluginScript has no instance.
 */
using UnityEngine;

public class IOSLocalNotif : MonoBehaviour {

	void OnApplicationPause(bool pauseStatus) {
        // pauseStatus is false on resume, so this runs only when coming back, not when pausing.
        if (!pauseStatus) {
            createNotifs();
        }
    }
	
	//singleton
	private static IOSLocalNotif instance = null;
	public static IOSLocalNotif Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		// A second copy is destroyed, so the first instance and its object survive scene loads.
		if (instance != null && instance != this) {
			DestroyObject (this);
			DestroyObject (this.gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad (this);

		createNotifs();
	}
	
    public void createNotifs() 
	{
		if (PluginScript.Instance == null)
			return;
	}
}
