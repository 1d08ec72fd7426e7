/*
 * Persistent singleton that owns the four tracks and initializes AudioPlayerEx on its object. Play
 * by index fades the chosen track in and fades out every other playing track. FadeIn and FadeOut
 * start DoFade, which looks up a volume multiplier for each track and ramps the source volume
 * frame by frame. Turning the Music preference off stops all tracks, and Play does nothing while
 * it is off.
 */
using UnityEngine;
using System.Collections;
using Media;

public class Music : MonoBehaviour {
	public const float fade_time = 0.3f;

	public bool configureMusics;
	public Media.Music[] musics;
	Media.Music music_menu, music_ingame, music_ingame2, music_ingame3;
	Media.Music latest_music;
	
	private static Music instance = null;
	
	public static Music I
	{
		get { return instance; }
	}
	
	public void Awake()
	{
		
		// A duplicate is destroyed so that only the first instance persists across scenes.
		if (instance != null && instance != this) {
			DestroyObject (this);
			DestroyObject (this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad (this);

		AudioPlayerEx.Initialize(this.gameObject);
		
		music_menu = Musics.music_menu;
		music_ingame = Musics.music_ingame;
		music_ingame2 = Musics.music_ingame2;
		music_ingame3 = Musics.music_ingame3;
		musics = new Media.Music[] {music_menu, music_ingame, music_ingame2, music_ingame3};
	}

	public void Start()
	{
		// When the music preference turns false, every playing track fades out.
		Pref.I.Music.Do (b => {
			if (!b)
				Stop();
		});
	}

	public void Stop(Media.Music but = null)
	{
		foreach (Media.Music m in musics)
			if (m != but && m != null && m.isPlaying)
				m.StopMusic();
	}
	
	public void Play(Media.Music m)
	{
		int ret = 0;
		// When m is not found, ret stays 0, so menu music plays. For example, ResumeMusic before
		// any Play passes null and gets the menu track.
		for (int i = 0; i < musics.Length; i++) {
			if (musics[i] == m)
			{
				ret = i;
				break;
			}
		}
		Play (ret);
	}

	public int index = -1;
	
	public void Play(int i)
	{
		if (!Pref.I.Music.Value)
			return;
		if (!musics.Contains(i))
			return;
	
		Media.Music m = musics [i];
		if (m == null)
			return;
		
		// Asking for the track already playing changes nothing.
		if (index == i && m.isPlaying)
			return;
			
		index = i;
		
		// Every track except m fades out while m fades in.
		Stop (m);
		
		m.PlayMusic();
		latest_music = m;
	}
	
	public void ResumeMusic()
	{
		Play (latest_music);
	}
	
	public void FadeIn(Media.Music m)
	{
		if (m == null)
			return;
		if (m.isPlaying)
			return;
		StartCoroutine (DoFade (m, true, new System.Func<float, float> (t => t)));
	}
	
	public void FadeOut(Media.Music m)
	{
		if (!m.isPlaying)
			return;
		StartCoroutine (DoFade (m, false, new System.Func<float, float> (t => 1 - t)));
		
	}
	
	IEnumerator DoFade(Media.Music m, bool state, System.Func<float, float> map)
	{
		// Fading in waits fade_time first, so it starts after an outgoing fade that began at the
		// same time.
		if (state)
			yield return new WaitForSeconds(fade_time);
		float start = Time.time;
		
		float musicVolume 	= 1;
		// Matches the loaded clip's asset name. A name matching none of the four keeps the
		// multiplier at 1.
		if(m.clip.name == "Music_ingame_1"){
			musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame1).globalMulVolume;
		}else if(m.clip.name == "Music_ingame_2"){
			musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame2).globalMulVolume;
		}else if(m.clip.name == "Music_ingame_3"){
			musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame3).globalMulVolume;
		}else if(m.clip.name == "music_menu"){
			musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_menu).globalMulVolume;
		}
	
		if (state)
			m.Play ();
		
		while (true)
		{
			float t = Time.time - start;
			t /= fade_time;
			// The ramp stops at musicVolume instead of 1. For example, with musicVolume 0.6 and
			// fade_time 0.3, t reaches 0.6 after 0.18 s. Fading in runs from 0 to 0.6, and fading
			// out runs 0.6 - t, from 0.6 down to 0.
			bool done = t > musicVolume;
			if (t < 0) t = 0;
			if (done) t = musicVolume;
			// Going out, the ramp is moved down so it runs from the track's volume to 0.
			m.source.volume = state ? map(t) : map(t) - 1 + musicVolume;
			if (done)
				break;
			else
				yield return null;
		}
		// The track is stopped only after the volume has reached 0.
		if (!state)
			m.Stop ();
	}
}
