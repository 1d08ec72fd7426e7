/*
 * A click handler component that runs subscribed actions, plays a button sound and sends a
 * tracking path.
 */
using System;
using UnityEngine;

public class RunClick : MonoBehaviour {
	public delegate void ClickEvent();
	public event ClickEvent Run = delegate(){};
	public bool dosound = true;
	public bool doTrack = true;
	public string default_key;
	
	public Media.Sound sound;

	public void clear()
	{
		Run = delegate(){};
	}

	/// <summary>
	/// The sound is chosen from the object name only if none was set, for example through
	/// WithSound.
	/// </summary>
	void Start()
	{
		if(sound == null)
		{
			sound = MakeSound.I.button;

			if(name == "BTN Back")
			{
				sound = MakeSound.I.sfx_menu_back;
			}
			else if(name == "BTN Help")
			{
				sound = MakeSound.I.sfx_ingame_hints;
			}
		}
	}
	public void OnClick()
	{
		if(Run == null) return;
		ButtonSprite button = this.gameObject.GetComponent<ButtonSprite>();
		// A ButtonSprite in state 2 blocks the click.
		if(button != null && button.state == 2)
		{
			return;
		}
		Run();
		Sound();
		if(doTrack)
		{
			// For an object named "BTN Play Again" under the grandparent "Menu", the tracked path
			// is "Menu/Play_Again" plus any specialTracker suffix.
			string trackstring = this.gameObject.name;
			trackstring = trackstring.Replace("BTN ", string.Empty);
			trackstring = trackstring.Replace("LBL ", string.Empty);
			trackstring = trackstring.Replace(" ", "_");
			string trackstring2 = (specialTracker == null) ? string.Empty : specialTracker();
			D.track(SuckLess.GrandParent(gameObject).name + "/" + trackstring + trackstring2);
		}
	}
	BoxCollider collider;
	// Update is called once per frame
	void Update () 
	{
		if(collider == null)
		{
			collider = SuckLess.Get<BoxCollider>(gameObject);
		}

		ButtonSprite button = this.gameObject.GetComponent<ButtonSprite>();
		// The collider is switched off while the sprite is invisible or the menu blocks clicks.
		if(button != null)
		{
			if(button.ivisible == 0 || !MagmaMenu.I.canClick)
			{
				collider.enabled = false;
			}
			else
			{
				collider.enabled = true;
			}
		}

		// A non-empty default_key fires OnClick when the key is released.
		if(!SuckLess.IsEmpty(default_key) && Input.GetKeyUp(default_key))
		{
			OnClick();
		}
	}

	private void Sound ()
	{
		if(dosound && sound != null)
		{
			Extend_Sound.P(sound);
		}
	}

	public System.Func<string> specialTracker = null;
	public RunClick WithTrack(System.Func<string> f)
	{
		specialTracker = f;
		return this;
	}

	public RunClick NoTrack()
	{
		doTrack = false;
		return this;
	}

	public RunClick NoSound()
	{
		dosound = false;
		return this;
	}

	public RunClick WithSound(Media.Sound s)
	{
		sound = s;
		return this;
	}

	public RunClick Clear()
	{
		if(Run != null)
		{
			// Removing Run from itself empties the list and leaves Run null, which OnClick's null
			// check covers, whereas clear() puts back a no-op delegate.
			Run -= Run;
		}
		return this;
	}
}
