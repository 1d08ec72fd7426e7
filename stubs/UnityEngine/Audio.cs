// Stand-in for the Unity engine (UnityEngine): audio clips and sources, timed on the game clock (no sound is made).
namespace UnityEngine {

	// A placeholder clip: every one lasts 1 s.
	public sealed class AudioClip : Object {
		public readonly float length = 1f;
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public int priority = 128;
		public bool playOnAwake = true;
		public bool bypassEffects;
		public bool bypassListenerEffects;
		public bool bypassReverbZones;

		bool playing;
		bool paused;
		float endTime;
		float left;

		// Playing until the clip's length has passed on the game clock; a looping clip plays until stopped.
		public bool isPlaying {
			get {
				if (!playing || !running || ReferenceEquals(clip, null)) return false;
				return loop || Time.time < endTime;
			}
		}

		public void Play() {
			if (ReferenceEquals(clip, null)) return;
			float rest = paused ? left : clip.length;
			paused = false;
			playing = true;
			endTime = Time.time + rest;
		}

		public void Stop() {
			playing = false;
			paused = false;
		}

		public void Pause() {
			if (!isPlaying) return;
			left = endTime - Time.time;
			playing = false;
			paused = true;
		}
	}
}
