/*
 * Holds the game's sound handles, reached through the static I. In play mode, Awake keeps the
 * first instance across scene loads and destroys later duplicates. Start looks up the two looping
 * AudioSources by name and copies Sound references from Sounds. It then sets fixed base volumes on
 * five of them and builds the eight-entry find array.
 */
using UnityEngine;
using Extend;
using Media;

[ExecuteInEditMode]
public class MakeSound : MonoBehaviour {
	public bool configureSounds = false;

	public AudioSource 
		sfx_ingame_coins_loop,
		sfx_ingame_finger_loop;
	public Sound
		sfx_menu_nextpage,
		sfx_ingame_achievment,
		sfx_ingame_find1,sfx_ingame_find2,sfx_ingame_find3,sfx_ingame_find4,sfx_ingame_find5,sfx_ingame_find6,sfx_ingame_find7,sfx_ingame_find8,
		sfx_ingame_fingerpush,
		sfx_ingame_fingerrelease,
		sfx_ingame_hints,
		sfx_ingame_loosetime,
		sfx_ingame_pause,
		sfx_ingame_star1, sfx_ingame_star2, sfx_ingame_star3,
		sfx_ingame_wrong,
		sfx_menu_back,
		sfx_menu_buy,
		sfx_menu_click,
		sfx_menu_cutsounds,
		sfx_menu_popup,
		sfx_menu_start,
		sfx_menu_nextimage, sfx_menu_previmage,
		sfx_menu_havefun,
		button;
	public Sound[] find;

	private static MakeSound instance = null;
	
	public static MakeSound I{
		get{
			return instance;
		}
	}
	public void Button(){
	}
	void Awake() {
		if(Application.isPlaying){
			if(instance != null && instance != this) {
				// A duplicate removes both the component and its GameObject, then returns before
				// DontDestroyOnLoad.
				Destroy(this);
				Destroy(this.gameObject);
				return;
			} else {
				instance = this;
			}
			DontDestroyOnLoad(this);
		}
	}
	void Start () {
		sfx_ingame_coins_loop = this.gameObject.Get<AudioSource>("sfx_ingame_coins_loop");
		sfx_ingame_finger_loop = this.gameObject.Get<AudioSource>("sfx_ingame_finger_loop");
		sfx_ingame_find1=Sounds.sfx_ingame_find1;
		sfx_ingame_find2=Sounds.sfx_ingame_find2;
		sfx_ingame_find3=Sounds.sfx_ingame_find3;
		sfx_ingame_find4=Sounds.sfx_ingame_find4;
		sfx_ingame_find5=Sounds.sfx_ingame_find5;
		sfx_ingame_find6=Sounds.sfx_ingame_find6;
		sfx_ingame_find7=Sounds.sfx_ingame_find7;
		sfx_ingame_find8=Sounds.sfx_ingame_find8;
		sfx_ingame_fingerpush=Sounds.sfx_ingame_fingerpush;
		sfx_ingame_fingerrelease=Sounds.sfx_ingame_fingerrelease;
		sfx_ingame_hints=Sounds.sfx_ingame_hints;
		sfx_ingame_loosetime=Sounds.sfx_ingame_loosetime;
		sfx_ingame_star1=Sounds.sfx_ingame_star1;
		sfx_ingame_star2=Sounds.sfx_ingame_star2;
		sfx_ingame_star3=Sounds.sfx_ingame_star3;
		sfx_ingame_wrong=Sounds.sfx_ingame_wrong;
		sfx_menu_back=Sounds.sfx_menu_back;
		sfx_menu_buy=Sounds.sfx_menu_buy;
		sfx_menu_click=Sounds.sfx_menu_click;
		sfx_menu_cutsounds=Sounds.sfx_menu_cutsounds;
		sfx_menu_havefun=Sounds.sfx_menu_havefun;
		sfx_menu_nextimage=Sounds.sfx_menu_nextimage;
		sfx_menu_nextpage=Sounds.sfx_menu_nextpage;
		sfx_menu_popup=Sounds.sfx_menu_popup;
		sfx_menu_start=Sounds.sfx_menu_start;
		// Only these five sounds get fixed base volumes; the others keep what Sounds supplies.
		sfx_ingame_loosetime.baseVolume = 0.34f;
		sfx_ingame_star1.baseVolume = 0.75f;
		sfx_ingame_star2.baseVolume = 0.75f;
		sfx_ingame_star3.baseVolume = 0.75f;
		sfx_ingame_wrong.baseVolume = 0.56f;

		button = sfx_menu_click;
		// find keeps the numbered order, so find[0] is sfx_ingame_find1 and find[7] is
		// sfx_ingame_find8.
		find = new Sound[]{sfx_ingame_find1
			,sfx_ingame_find2
			,sfx_ingame_find3
			,sfx_ingame_find4
			,sfx_ingame_find5
			,sfx_ingame_find6
			,sfx_ingame_find7
			,sfx_ingame_find8
		};
	}
}
