/*
 * Once per install, marks every level after the first two as unavailable, records the run in
 * PlayerPrefs and asks D to restore purchases. RestoreInApp does this after three seconds, and
 * DoFakeInApp feeds a purchase to InAppManager after one. Start removes the component as soon as
 * it starts.
 */
using UnityEngine;
using System.Collections;

public class KillInApp : MonoBehaviour {

	IEnumerator DoFakeInApp()
	{
		yield return new WaitForSeconds(1);
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, "com.renrivan.game.std2.image001");
	}
	
	void DoKill()
	{
		int done = 0;
		done = PlayerPrefs.GetInt("has_killed_inapp", 0); //kill une seul fois
		if (done != 0)
			return;
			
		int index = 0;
		// The index follows enumeration order, so levels 0 and 1 keep their availability.
		foreach (Loader.Level l in Loader.I.levels) {
			if (index == 0 || index == 1) {
				index++;
				continue;
			}
			l.available.Value = false;
			index++;
		}

		PlayerPrefs.SetInt("has_killed_inapp", done+1);

		D.RestorePurchases();
	}

	// Use this for initialization
	void Start () {
		Destroy (this);
	}

	IEnumerator RestoreInApp()
	{
		yield return new WaitForSeconds(3);
		DoKill();
		Destroy (this);
	}
	
}
