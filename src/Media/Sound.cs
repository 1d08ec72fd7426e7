/*
 * Named audio assets. Musics and Sounds hold shared static instances keyed by resource name. Sound
 * and Music forward Play and Stop to the matching sound or music calls of AudioPlayerEx.
 * AudioClipEx loads its clip from Resources at "Sfx/" plus the name on first access and caches it.
 * Release drops the cached clip so the next access loads it again. Volume reads and writes go
 * through whatever AudioSource has been assigned.
 */
using UnityEngine; 
using System; 

namespace Media
{
	public class Musics {
		/// <summary>
		/// These are single shared objects, and Music.cs compares tracks by reference against them.
		/// </summary>
		public static readonly Music music_menu = new Music ("music_menu");
		public static readonly Music music_ingame = new Music ("music_ingame_1");
		public static readonly Music music_ingame2 = new Music ("music_ingame_2");
		public static readonly Music music_ingame3 = new Music ("music_ingame_3");
	}

	public class Sounds {

		public static readonly Sound sfx_ingame_find1 = new Sound("sfx_ingame_find1");
		public static readonly Sound sfx_ingame_find2 = new Sound("sfx_ingame_find2");
		public static readonly Sound sfx_ingame_find3 = new Sound("sfx_ingame_find3");
		public static readonly Sound sfx_ingame_find4 = new Sound("sfx_ingame_find4");
		public static readonly Sound sfx_ingame_find5 = new Sound("sfx_ingame_find5");
		public static readonly Sound sfx_ingame_find6 = new Sound("sfx_ingame_find6");
		public static readonly Sound sfx_ingame_find7 = new Sound("sfx_ingame_find7");
		public static readonly Sound sfx_ingame_find8 = new Sound("sfx_ingame_find8");
		public static readonly Sound sfx_ingame_finger_loop = new Sound("sfx_ingame_finger_loop");
		public static readonly Sound sfx_ingame_fingerpush = new Sound("sfx_ingame_fingerpush");
		/// <summary>
		/// The resource string is spelled differently from the field name, so the asset must carry
		/// the string's spelling.
		/// </summary>
		public static readonly Sound sfx_ingame_fingerrelease = new Sound("sfx_ingame_fingerrealease");
		public static readonly Sound sfx_ingame_hints = new Sound("sfx_ingame_hints");
		public static readonly Sound sfx_ingame_loosetime = new Sound("sfx_ingame_loosetime");
		public static readonly Sound sfx_ingame_star1 = new Sound("sfx_ingame_star1");
		public static readonly Sound sfx_ingame_star2 = new Sound("sfx_ingame_star2");
		public static readonly Sound sfx_ingame_star3 = new Sound("sfx_ingame_star3");
		public static readonly Sound sfx_ingame_wrong = new Sound("sfx_ingame_wrong");
		public static readonly Sound sfx_menu_back = new Sound("sfx_menu_back");
		public static readonly Sound sfx_menu_buy = new Sound("sfx_menu_buy");
		public static readonly Sound sfx_menu_click = new Sound("sfx_menu_click");
		public static readonly Sound sfx_menu_cutsounds = new Sound("sfx_menu_cutsounds");
		public static readonly Sound sfx_menu_havefun = new Sound("sfx_menu_havefun");
		public static readonly Sound sfx_menu_nextimage = new Sound("sfx_menu_nextimage");
		public static readonly Sound sfx_menu_nextpage = new Sound("sfx_menu_nextpage");
		public static readonly Sound sfx_menu_popup = new Sound("sfx_menu_popup");
		public static readonly Sound sfx_menu_start = new Sound("sfx_menu_start");
	}

    public class Sound : AudioClipEx
	{
        public Sound(string pName) : base(pName) { }

        public override void Play()
        {
            AudioPlayerEx.playSound(this);
        }
        public override void Stop()
        {
            AudioPlayerEx.stopSound(this);
        }
	}
	
	public class Music : AudioClipEx
	{
		public Music(string pName) : base(pName) { }
		
		public override void Play()
		{
			AudioPlayerEx.playMusic(this, 0);
		}
		public override void Stop()
		{
			AudioPlayerEx.stopMusic(this);
		}

		public void PlayFade(float pFade)
		{
			AudioPlayerEx.playFade2Music(this, pFade);
		}
	}
	
	public abstract class AudioClipEx
	{
		bool _loaded;
		string _name;
		AudioClip _clip;
		AudioSource _source;
		
      public float baseVolume = 1;
		public string name { get { return _name; } }
		public bool isLoaded { get { return _loaded; } }
        /// <summary>
        /// Asks AudioPlayerEx instead of keeping a local flag, so it reflects playback started
        /// through any path.
        /// </summary>
        public bool isPlaying { get { return AudioPlayerEx.isThisSoundPlaying(this); } }
		public abstract void Play();
		public abstract void Stop();
    	
		public AudioClip clip
		{
			get {
				// _loaded is set even if Resources.Load returns null, so a missing asset is not
				// searched for again until Release.
				if (!_loaded)
				{
					_clip = (AudioClip) Resources.Load("Sfx/" + _name, typeof(AudioClip));
					_loaded = true;
				}
				return _clip;
			}
		}
		
		public void Release()
		{
			if (_loaded)
			{
         		// Clearing the flag makes the next clip access reload from Resources. The
         		// collection runs right after the reference is dropped.
         		_loaded = false;
				_clip = null;
                System.GC.Collect();
      		}
		}
				
		/// <summary>
		/// Private, so subclasses must go through the name constructor.
		/// </summary>
		AudioClipEx() { }
		
		public AudioClipEx(string pName)
		{
			_name = pName;
			_loaded = false;
		}
		
		public override string ToString()
		{
			// The "Music_" prefix is used for Sound instances as well.
			return "Music_" + _name;
		}
      
      /// <summary>
      /// Nothing in this class assigns the source; volume stays unusable until some caller sets it.
      /// </summary>
      public AudioSource source { get { return _source; } set { _source = value; } }
      public float volume { 
        get 
        {
          AudioSource a = source;
          // With no source, volume reads as 0 and writes are ignored.
          return a == null ? 0 : a.volume;
        }
        set
        {
          AudioSource a = source;
          if (a == null) return;
          a.volume = value;
        }
      }
	}
}
