using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Plays the clips of the SoundsList on the same object, each through its own AudioSource at its
/// globalMulVolume: once after a delay, looped, stopped at once or faded out.
/// </summary>
public class SoundEventManager : MonoBehaviour
{
	public static SoundEventManager I;

	/// <summary>
	/// A fade-out stops the clip once its volume falls below this.
	/// </summary>
	public const float silent = 0.01f;

	public class SoundCfg
	{
		public RefAudioClip reference;
		public AudioSource source;
		public AudioClip clip;
		public float globalMulVolume = 1;
		public float fade = 0;

		/// <summary>
		/// A clip being faded out counts as stopped.
		/// </summary>
		public bool isPlaying {
			get { return source != null && source.isPlaying && fade == 0; }
		}

		public void Stop() {
			fade = 0;
			if (source != null) {
				source.Stop();
				source.volume = globalMulVolume;
			}
		}
	}

	public List<SoundCfg> clips = new List<SoundCfg>();

	/// <summary>
	/// One entry per RefAudioClip field of the SoundsList, in declaration order.
	/// </summary>
	void Awake() {
		I = this;
		SoundsList list = GetComponent<SoundsList>();
		if (list == null) return;
		foreach (FieldInfo f in typeof(SoundsList).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(RefAudioClip)) {
				findcfg((RefAudioClip)f.GetValue(list));
			}
		}
	}

	/// <summary>
	/// The entry of that clip; a reference met for the first time gets a new entry.
	/// </summary>
	public SoundCfg findcfg(RefAudioClip r) {
		if (r == null) return null;
		foreach (SoundCfg c in clips) {
			if (c.reference == r) return c;
		}
		SoundCfg cfg = new SoundCfg();
		cfg.reference = r;
		cfg.globalMulVolume = r.globalMulVolume;
		cfg.clip = Resources.Load("Sfx/" + r.name, typeof(AudioClip)) as AudioClip;
		cfg.source = gameObject.AddComponent<AudioSource>();
		cfg.source.playOnAwake = false;
		cfg.source.clip = cfg.clip;
		cfg.source.volume = cfg.globalMulVolume;
		clips.Add(cfg);
		return cfg;
	}

	/// <summary>
	/// Plays the clip once after delay seconds.
	/// </summary>
	public void Play(RefAudioClip r, float delay) {
		SoundCfg cfg = findcfg(r);
		if (cfg == null) return;
		if (delay > 0) {
			StartCoroutine(DoPlay(cfg, delay));
		} else {
			Begin(cfg, false);
		}
	}

	IEnumerator DoPlay(SoundCfg cfg, float delay) {
		yield return new WaitForSeconds(delay);
		Begin(cfg, false);
	}

	/// <summary>
	/// Loops the clip; one already looping (or fading out) keeps its place and gets its volume back.
	/// </summary>
	public void PlayLoop(RefAudioClip r) {
		SoundCfg cfg = findcfg(r);
		if (cfg == null) return;
		if (cfg.source.isPlaying && cfg.source.loop) {
			cfg.fade = 0;
			cfg.source.volume = cfg.globalMulVolume;
			return;
		}
		Begin(cfg, true);
	}

	public void StopLoop(RefAudioClip r) {
		SoundCfg cfg = findcfg(r);
		if (cfg != null) cfg.Stop();
	}

	/// <summary>
	/// Fades the clip out: its volume is multiplied by factor each frame, and it stops once
	/// silent.
	/// </summary>
	public void StopLoop(RefAudioClip r, float factor) {
		SoundCfg cfg = findcfg(r);
		if (cfg == null || !cfg.source.isPlaying) return;
		if (factor <= 0 || factor >= 1) {
			cfg.Stop();
			return;
		}
		cfg.fade = factor;
	}

	void Begin(SoundCfg cfg, bool loop) {
		cfg.fade = 0;
		cfg.source.clip = cfg.clip;
		cfg.source.loop = loop;
		cfg.source.volume = cfg.globalMulVolume;
		cfg.source.Play();
	}

	void Update() {
		foreach (SoundCfg cfg in clips) {
			if (cfg.fade == 0) continue;
			if (!cfg.source.isPlaying) {
				cfg.Stop();
				continue;
			}
			cfg.source.volume *= cfg.fade;
			if (cfg.source.volume < silent) {
				cfg.Stop();
			}
		}
	}
}
