/*
 * A MonoBehaviour singleton that loads the game's persistent flags and the money counter through
 * Memory.Get when it wakes.
 */
using System;
using UnityEngine;

public class Pref : MonoBehaviour
{
	public Persistant_bool Sound;
	public Persistant_bool Music;
	public Persistant_bool Tuto;
	public Persistant_int Money;
	public Persistant_bool UsedInApp;
	public Persistant_bool clickPromo;
	public Persistant_bool clickPromo2;
	
	public Persistant_bool clickPromo3;


	public Pref()
	{}

	
	void Awake()
	{
		if (instance!=null && instance!=this) {
			Destroy(this);
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		// The instance persists across scene loads.
		DontDestroyOnLoad (this);

		Sound = Memory.Get("sound", true);
		Music = Memory.Get("music", true);
		Tuto = Memory.Get("tuto", true);

		// The second argument is the value a first run starts with, here 10 money.
		Money = Memory.Get("money", 10);

		UsedInApp = Memory.Get("used_inapp", false);
		
		clickPromo = Memory.Get("clickPromo", false);
		clickPromo2 = Memory.Get("clickPromo2", false);
		clickPromo3 = Memory.Get("clickPromo3", false);
	}
	static Pref instance = null;
	public static Pref I
	{
		get{return instance;}
	}
}
