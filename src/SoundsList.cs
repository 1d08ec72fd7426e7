/*
 * Holds the music and sound-effect clip references assigned in the inspector and exposes the first
 * awakened instance through I.
 */
using UnityEngine;

public class SoundsList : MonoBehaviour {

	/// <summary>
	/// Header only groups the fields in the Unity inspector and has no effect at runtime.
	/// </summary>
	[Header("Musics")]
	public RefAudioClip m_ingame1 ;
	public RefAudioClip m_ingame2 ;
	public RefAudioClip m_ingame3 ;
	public RefAudioClip m_menu ;

	[Header("SFX menu")]
	public RefAudioClip sfx_back;
	public RefAudioClip sfx_buy;
	public RefAudioClip sfx_click;
	public RefAudioClip sfx_cutSounds;
	public RefAudioClip sfx_haveFun;
	public RefAudioClip sfx_nextImage;
	public RefAudioClip sfx_nextPage;
	public RefAudioClip sfx_start;

	[Header("SFX in game")]
	public RefAudioClip sfx_achievement;
	public RefAudioClip sfx_coinsLoop;
	public RefAudioClip sfx_find1;
	public RefAudioClip sfx_find2;
	public RefAudioClip sfx_find3;
	public RefAudioClip sfx_find4;
	public RefAudioClip sfx_find5;
	public RefAudioClip sfx_find6;
	public RefAudioClip sfx_find7;
	public RefAudioClip sfx_find8;
	public RefAudioClip sfx_fingerLoop;
	public RefAudioClip sfx_fingerPush;
	public RefAudioClip sfx_fingearRealease;
	public RefAudioClip sfx_gong;
	public RefAudioClip sfx_hints;
	public RefAudioClip sfx_loosetime;
	public RefAudioClip sfx_pause;
	public RefAudioClip sfx_star1;
	public RefAudioClip sfx_star2;
	public RefAudioClip sfx_star3;
	public RefAudioClip sfx_tac;
	public RefAudioClip sfx_tic;
	public RefAudioClip sfx_wrong;

	
	private static SoundsList instance = null;
	/// <summary>
	/// This accessor stays null until some SoundsList has run Awake.
	/// </summary>
	public static SoundsList I{
		get {return instance;}
	}
	
	void Awake () {

		if (instance != null && instance != this) {
            return; 
		}
		else {
			instance = this;
		}
	}

	void Start () {
	}

	void Update () {
	}
}
