/*
 * A static audio player that owns ten AudioSources, which Initialize adds to one GameObject;
 * Initialize must run before any other call. Slot 0 plays the current music, and slot 1 holds the
 * incoming track of a crossfade. The two are swapped when the crossfade ends. Slots 2 to 9 play
 * one-shot sounds in the first idle slot. Fades run on shared flags and one timer, which advance
 * only when FixedUpdate is called. The sound and music switches are saved to PlayerPrefs.
 */
using UnityEngine;
using System;

namespace Media
{
	public class AudioPlayerEx
	{
		/// <summary>
		/// Initialize loads these switches. A missing preference counts as enabled.
		/// </summary>
		static private bool				soundEnabled,
										musicEnabled;
		static private GameObject		gameObject;
		static private AudioSource[]	listAudio;
		/// <summary>
		/// Scratch result of checkAudioClip, read right after by playSound. It is shared by all
		/// callers.
		/// </summary>
		static private float			clipVolume = 1;

		private AudioPlayerEx()
		{
		}

		static public bool SoundEnabled
		{
			get { return AudioPlayerEx.soundEnabled; }
			
			// Writes the "sound" key as 1 or 0 and saves at once, so the setting persists.
			set
			{
				AudioPlayerEx.soundEnabled = value;
				PlayerPrefs.SetInt("sound", AudioPlayerEx.soundEnabled ? 1 : 0);
				PlayerPrefs.Save();
			}
		}

		static public bool MusicEnabled
		{
			get { return AudioPlayerEx.musicEnabled; }
			
			set
			{
				AudioPlayerEx.musicEnabled = value;
				PlayerPrefs.SetInt("music", AudioPlayerEx.musicEnabled ? 1 : 0);
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Calling this again adds ten more components and replaces the array, so the previous
		/// sources are no longer tracked.
		/// </summary>
		static public void Initialize(GameObject pGameObject)
		{
			AudioPlayerEx.gameObject = pGameObject;

			AudioPlayerEx.soundEnabled = (PlayerPrefs.GetInt("sound", 1) == 1);
			AudioPlayerEx.musicEnabled = (PlayerPrefs.GetInt("music", 1) == 1);

			AudioPlayerEx.listAudio = new AudioSource[10];

			for (int i = 0; i < AudioPlayerEx.listAudio.Length; ++i)
			{
				AudioSource lAudioSource = AudioPlayerEx.gameObject.AddComponent<AudioSource>();
				lAudioSource.mute					= false;
				lAudioSource.bypassEffects			= false;
				lAudioSource.bypassListenerEffects	= false;
				lAudioSource.bypassReverbZones		= false;
				lAudioSource.loop					= false;
				lAudioSource.playOnAwake			= true;
				lAudioSource.priority				= 128;
				lAudioSource.volume					= 1.0f;
				lAudioSource.pitch					= 1.0f;
				
				AudioPlayerEx.listAudio[i] = lAudioSource;
			}
		}
		
		/// <summary>
		/// Returns false whenever sound is disabled. Otherwise it matches by clip name across all
		/// ten slots, including the music slots.
		/// </summary>
		static public bool isThisSoundPlaying(AudioClipEx clip)
		{
			if (AudioPlayerEx.soundEnabled == false)
				return false;
			
			foreach (AudioSource lAudioSource in AudioPlayerEx.listAudio)
			{
				if (lAudioSource != null && lAudioSource.isPlaying == true)
				{
					if (lAudioSource.clip.name.Equals(clip.name))
						return true;
				}
			}
			
			return false;
		}
		
		static public void playSound(AudioClipEx clip)
		{	
			// Sets the shared clipVolume before the slot is chosen. Clip names absent from the
			// switch play at full volume.
			checkAudioClip(false, clip.clip);

			// Slots 0 and 1 are skipped because they carry music. If all eight sound slots are
			// busy, the clip is not played.
			for (int i = 2; i < AudioPlayerEx.listAudio.Length; ++i)
			{
				AudioSource lAudioSource = AudioPlayerEx.listAudio[i];
				if (lAudioSource != null && lAudioSource.isPlaying == false)
				{
					lAudioSource.clip	= clip.clip;
					lAudioSource.loop	= false;
					lAudioSource.volume	= clipVolume;
					
					// clip.source records the slot, so the caller's AudioClipEx can reach the
					// source playing it.
					clip.source = lAudioSource;
					
					lAudioSource.Play();
					return;
				}
			}
		}
		/// <summary>
		/// Resets clipVolume to 1, then picks the configured multiplier by clip name, for example
		/// "sfx_menu_click" maps to the sfx_click entry. isMusic chooses between the music table
		/// and the effects table.
		/// </summary>
		static public void checkAudioClip(bool isMusic, AudioClip clip)
		{
			clipVolume = 1;
			if(isMusic){
				switch(clip.name){
				case "Music_ingame_1":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame1).globalMulVolume;
					break;
				case "music_menu":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.m_menu).globalMulVolume;
					break;
				}
			} else {
				switch(clip.name){
				case "sfx_menu_back":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_back).globalMulVolume;
					break;
				case "sfx_menu_buy":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_buy).globalMulVolume;
					break;
				case "sfx_menu_click":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_click).globalMulVolume;
					break;
				case "sfx_menu_cutsounds":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_cutSounds).globalMulVolume;
					break;
				case "sfx_menu_havefun":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_haveFun).globalMulVolume;
					break;
				case "sfx_menu_nextimage":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_nextImage).globalMulVolume;
					break;
				case "sfx_menu_nextpage":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_nextPage).globalMulVolume;
					break;
				case "sfx_menu_start":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_start).globalMulVolume;
					break;
				case "sfx_ingame_achievment":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_achievement).globalMulVolume;
					break;
				case "sfx_ingame_coins_loop":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_coinsLoop).globalMulVolume;
					break;
				case "sfx_ingame_find1":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find1).globalMulVolume;
					break;
				case "sfx_ingame_find2":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find2).globalMulVolume;
					break;
				case "sfx_ingame_find3":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find3).globalMulVolume;
					break;
				case "sfx_ingame_find4":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find4).globalMulVolume;
					break;
				case "sfx_ingame_find5":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find5).globalMulVolume;
					break;
				case "sfx_ingame_find6":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find6).globalMulVolume;
					break;
				case "sfx_ingame_find7":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find7).globalMulVolume;
					break;
				case "sfx_ingame_find8":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_find8).globalMulVolume;
					break;
				case "sfx_ingame_finger_loop":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_fingerLoop).globalMulVolume;
					break;
				case "sfx_ingame_fingerpush":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_fingerPush).globalMulVolume;
					break;
				case "sfx_ingame_fingerrealease":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_fingearRealease).globalMulVolume;
					break;
				case "sfx_ingame_gong":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_gong).globalMulVolume;
					break;
				case "sfx_ingame_hints":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_hints).globalMulVolume;
					break;
				case "sfx_ingame_loosetime":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_loosetime).globalMulVolume;
					break;
				case "sfx_ingame_pause":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_pause).globalMulVolume;
					break;
				case "sfx_ingame_star1":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_star1).globalMulVolume;
					break;
				case "sfx_ingame_star2":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_star2).globalMulVolume;
					break;
				case "sfx_ingame_star3":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_star3).globalMulVolume;
					break;
				case "sfx_ingame_tac":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_tac).globalMulVolume;
					break;
				case "sfx_ingame_tic":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_tic).globalMulVolume;
					break;
				case "sfx_ingame_wrong":
					clipVolume = SoundEventManager.I.findcfg(SoundsList.I.sfx_wrong).globalMulVolume;
					break;
				}
			}
		}
		
		static public void stopSound(AudioClipEx clip)
		{
			foreach (AudioSource lAudioSource in AudioPlayerEx.listAudio)
			{
				if (lAudioSource != null && lAudioSource.isPlaying == true)
				{
					// Stops every slot playing a clip of the same name, including the music slots.
					if (lAudioSource.clip.name.Equals(clip.name))
						lAudioSource.Stop();
				}
			}
		}
		
		static public void playMusic(AudioClipEx clip, float fade = 0)
		{
			if (AudioPlayerEx.musicEnabled == false)
				return;

			float localClipVolume = 1;
			// The start volume comes from the configuration for the two known music names and is 1
			// for any other clip.
			switch(clip.clip.name){
			case "Music_ingame_1":
				localClipVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame1).globalMulVolume;
				break;
			case "music_menu":
				localClipVolume = SoundEventManager.I.findcfg(SoundsList.I.m_menu).globalMulVolume;
				break;
			}
			// The new music ends any fade-out, crossfade or fading pause still running, so none of
			// them stops, swaps or pauses it; the track a crossfade was bringing in stops.
			AudioPlayerEx.fadeStop = false;
			AudioPlayerEx.fade2Music = false;
			AudioPlayerEx.fadePause = false;
			AudioPlayerEx.listAudio[1].Stop();

			// With no fade, the track starts at its configured volume. Otherwise it starts at 0,
			// and fadePlay in FixedUpdate ramps it to 1, not to localClipVolume.
			if (fade == 0)
			{
				AudioPlayerEx.listAudio[0].volume	= localClipVolume;
				AudioPlayerEx.listAudio[0].clip		= clip.clip;
				AudioPlayerEx.listAudio[0].loop		= true;
				
				AudioPlayerEx.listAudio[0].Play();
				
				clip.source = AudioPlayerEx.listAudio[0];

				AudioPlayerEx.fadePlay = false;
				AudioPlayerEx.fadeStop = false;
			}
			else
			{
				AudioPlayerEx.timeCur  = 0;
				AudioPlayerEx.timeFade = fade;

				AudioPlayerEx.fadePlay = true;

				AudioPlayerEx.listAudio[0].volume	= 0;
				AudioPlayerEx.listAudio[0].clip		= clip.clip;
				AudioPlayerEx.listAudio[0].loop		= true;

				AudioPlayerEx.listAudio[0].Play();

				clip.source = AudioPlayerEx.listAudio[0];
			}
		}
		
		/// <summary>
		/// Starts the new clip silent in slot 1. FixedUpdate then lowers slot 0 and raises slot 1
		/// over fade seconds. With fade 0, the first step already exceeds timeFade, so the swap
		/// happens on that step.
		/// </summary>
		static public void playFade2Music(AudioClipEx clip, float fade = 0)
		{
			if (AudioPlayerEx.musicEnabled == false)
				return;

			AudioPlayerEx.timeCur  = 0;
			AudioPlayerEx.timeFade = fade;

			AudioPlayerEx.fade2Music = true;

			AudioPlayerEx.listAudio[1].volume	= 0;
			AudioPlayerEx.listAudio[1].clip		= clip.clip;
			AudioPlayerEx.listAudio[1].loop		= true;
			
			AudioPlayerEx.listAudio[1].Play();
			
			clip.source = AudioPlayerEx.listAudio[1];
		}
		
		/// <summary>
		/// Same name matching as stopSound, across all slots.
		/// </summary>
		static public void stopMusic(AudioClipEx clip)
		{
			foreach (AudioSource lAudioSource in AudioPlayerEx.listAudio)
			{
				if (lAudioSource != null && lAudioSource.isPlaying == true)
				{
					if (lAudioSource.clip.name.Equals(clip.name))
						lAudioSource.Stop();
				}
			}
		}
		
		/// <summary>
		/// A positive fade starts a fade-out of slot 0. Zero or a negative value stops slot 0 at
		/// once, provided it has a clip.
		/// </summary>
		static public void stopMusic(float fade)
		{
			if (fade > 0)
			{
				AudioPlayerEx.timeCur  = 0;
				AudioPlayerEx.fadeStop = true;
				AudioPlayerEx.timeFade = fade;
			}
			else if (AudioPlayerEx.listAudio[0].clip != null)
			{
				AudioPlayerEx.listAudio[0].Stop();
			}
		}
		
		/// <summary>
		/// Does nothing when music is disabled or slot 0 has no clip. A nonzero fade fades the
		/// volume out and then pauses.
		/// </summary>
		static public void pauseMusic(float fade = 0)
		{
			if (AudioPlayerEx.musicEnabled == false)
				return;

			if (AudioPlayerEx.listAudio[0].clip != null)
			{
				if (fade == 0)
				{
					AudioPlayerEx.listAudio[0].Pause();

					AudioPlayerEx.fadePause = false;
				}
				else
				{
					AudioPlayerEx.timeCur  = 0;
					AudioPlayerEx.timeFade = fade;
					
					AudioPlayerEx.fadePause = true;	
				}
			}
		}
		
		/// <summary>
		/// The immediate path sets volume 1. The fade path ramps from 0 to 1 through fadePlay and
		/// cancels a pending fading pause.
		/// </summary>
		static public void resumeMusic(float fade = 0)
		{
			if (AudioPlayerEx.musicEnabled == false)
				return;

			if (AudioPlayerEx.listAudio[0].clip != null)
			{
				if (fade == 0)
				{
					AudioPlayerEx.listAudio[0].volume = 1;
					AudioPlayerEx.listAudio[0].Play();

					AudioPlayerEx.fadePause = false;
				}
				else
				{
					AudioPlayerEx.timeCur  = 0;
					AudioPlayerEx.timeFade = fade;
					
					AudioPlayerEx.fadePlay = true;
					AudioPlayerEx.fadePause = false;

					AudioPlayerEx.listAudio[0].volume = 0;
					AudioPlayerEx.listAudio[0].Play();
				}
			}
		}

		/// <summary>
		/// More than one flag can be set at once. Each active branch adds fixedDeltaTime to the
		/// same timeCur, so with two flags set the timer advances twice per step.
		/// </summary>
		static private bool 	fade2Music;
		static private bool 	fadeStop;
		static private bool 	fadePlay;
		static private bool 	fadePause;
		static private float	timeCur;
		static private float	timeFade;
		/// <summary>
		/// Example: with fade 2 s and a step of 0.02 s, after 50 steps timeCur is 1.0 and alpha is
		/// 0.5. Once timeCur passes timeFade, alpha is clamped to exactly 1 or 0, which triggers
		/// each fade's end action.
		/// </summary>
		static public void FixedUpdate()
		{
			float lAlpha;

			if (AudioPlayerEx.fade2Music == true)
			{
				AudioPlayerEx.timeCur += Time.fixedDeltaTime;

				if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
					lAlpha = 1;
				else
					lAlpha = AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;

				AudioPlayerEx.listAudio[0].volume = 1 - lAlpha;
				AudioPlayerEx.listAudio[1].volume = lAlpha;

				if (lAlpha == 1)
				{
					// After the swap, the new track is in slot 0, where stop, pause and resume
					// act. The stopped old source moves to slot 1.
					AudioPlayerEx.listAudio[0].Stop();

					AudioSource temp = AudioPlayerEx.listAudio[0];
					AudioPlayerEx.listAudio[0] = AudioPlayerEx.listAudio[1];
					AudioPlayerEx.listAudio[1] = temp;

					AudioPlayerEx.fade2Music = false;
				}
			}

			if (AudioPlayerEx.fadeStop == true)
			{
				AudioPlayerEx.timeCur += Time.fixedDeltaTime;

				if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
					lAlpha = 0;
				else
					lAlpha = 1 - AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;

				AudioPlayerEx.listAudio[0].volume = lAlpha;

				if (lAlpha == 0)
				{
					AudioPlayerEx.listAudio[0].Stop();

					AudioPlayerEx.fadeStop = false;
				}
			}

			if (AudioPlayerEx.fadePause == true)
			{
				AudioPlayerEx.timeCur += Time.fixedDeltaTime;

				if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
					lAlpha = 0;
				else
					lAlpha = 1 - AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
				
				AudioPlayerEx.listAudio[0].volume = lAlpha;
				
				if (lAlpha == 0)
				{
					// The volume stays at 0 after this pause. resumeMusic sets it again.
					AudioPlayerEx.listAudio[0].Pause();

					AudioPlayerEx.fadePause = false;
				}
			}

			if (AudioPlayerEx.fadePlay == true)
			{
				AudioPlayerEx.timeCur += Time.fixedDeltaTime;
				
				if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
					lAlpha = 1;
				else
					lAlpha = AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
				
				AudioPlayerEx.listAudio[0].volume = lAlpha;

				if (lAlpha == 1)
				{
					AudioPlayerEx.fadePlay = false;
				}
			}
		}
		
		/// <summary>
		/// Goes through the property so the new value is saved.
		/// </summary>
		static public void toggleSound()
		{
			if (AudioPlayerEx.soundEnabled == true)
			{
				AudioPlayerEx.SoundEnabled = false;
			}
			else
			{
				AudioPlayerEx.SoundEnabled = true;
			}
		}
		
		static public void toggleMusic()
		{
			if (AudioPlayerEx.musicEnabled == true)
			{
				// Turning music off also stops slot 0 at once. Turning it on does not restart any
				// track.
				AudioPlayerEx.MusicEnabled = false;

				AudioPlayerEx.stopMusic(0);
			}
			else
			{
				AudioPlayerEx.MusicEnabled = true;
			}
		}
	}
}
