/*
 * Runs a screen state machine: each screen in ss owns a child Camera, and Show hides the previous
 * screen, enables the new one and limits culling and event masks to its layer. One popup at a time
 * covers the current screen, which takes no input until ClosePopup. OnBack maps Escape to bs[i]
 * for ss[i], and music changes run through a delayed coroutine.
 */
using UnityEngine;
using System.Collections;

public class Automata : MonoBehaviour
{
	public static Automata I;

	/// <summary>
	/// SetState clears it when ingame is toggled and sets it for home; OnBack from shop or private
	/// zone reads it.
	/// </summary>
	public bool back_to_home = true;
	/// <summary>
	/// Layer that takes input: the current screen's, or the popup's while one is open.
	/// </summary>
	public LayerMask active_layer = 0;
	
	public GameObject[] scenes;
	public GameObject current, popup;
	public int[] musics;
	public int currentMusicID;
	
	/// <summary>
	/// Parallel arrays: OnBack from ss[i] shows bs[i], so bs needs at least as many entries as ss.
	/// </summary>
	public GameObject[] ss, bs;
	public GameObject alert;
	public float alert_hide_time;
	
	[Header("Split 2 scenes")]
	public bool isMenu;
	public bool isIG;

	[Header("Autres")]
	public UISprite shopIndice;
	public PlayerPreference numberLaunch;
	public PlayerPreference numberGoodJob;
	
	[Header("Promo Spot")]
	public PromoSpot popupPromo;
	public  bool usePromo;

	/// <summary>
	/// first gives only the promo's first home appearance a one-second tween delay.
	/// </summary>
	bool initialized, first, isSwitchingMusic;
		
	public Automata() {
		I = this;
	}
	
	public bool IsActiveLayer(int layer) {
		return (int)active_layer == layer || ((int)active_layer == LayerMask.NameToLayer("InGame") && (int)active_layer == LayerMask.NameToLayer("HUD"));
	}
	
	/// <summary>
	/// Stopping before starting restarts the three-second timer, so a second alert stays up its
	/// full time.
	/// </summary>
	public void Alert(string msg) {
		if (alert == null) alert = GameObject.Find("Alert");
		SuckLess.Find<UILabel>(alert, "lbl_alert").text = msg;
		SetCamera(alert, true);
		StopCoroutine("DoHideAlert");
		StartCoroutine("DoHideAlert");
	}
	
	public IEnumerator DoHideAlert() {
		yield return new WaitForSeconds(3);
		HideAlert();
	}
	
	public void HideAlert() {
		if (alert == null) alert = GameObject.Find("Alert");
		SetCamera(alert, false);
	}
	
	void Awake() {
		// Without promo in the menu scene, the promo popup's great-grandparent and two slideshow
		// images are destroyed.
		if(!usePromo && isMenu && !isIG)
		{
			DestroyImmediate(popupPromo.transform.parent.transform.parent.transform.parent.gameObject);
			var ssPack = SuckLess.Find<Slideshow>(this.gameObject, "Slideshow Pack");
			DestroyImmediate(SuckLess.Get(ssPack.gameObject, "Image 2"));
			DestroyImmediate(SuckLess.Get(ssPack.gameObject, "Image 3"));
		}
		
		if(ShowAchievements.I.transform.parent != this.transform)
			SaveObjects.I.goIn();
	}
			
	/// <summary>
	/// Cameras start off and ss[0] is shown; initialized is set only afterwards, so SetState skips
	/// its early return during this setup.
	/// </summary>
	public void Start() {
		int nb_scenes = ss.Length;
		scenes = new GameObject[nb_scenes];
		for (int i = 0; i < nb_scenes; i++) {
			scenes[i] = ss[i];
			NGUITools.SetLayer(scenes[i], scenes[i].layer);
			SetCamera(scenes[i], false);
			
		}
		if(!isMenu && !isIG) SetState(Main.hud, false);
		
		current = popup = null;
		Show(ss[0]);
		if(isIG) SetState(HUD.I.gameObject, true);
		else if(isMenu)
		{
			numberLaunch.val ++; //ici a l'ouverture + nombre de launch pour la pub
		}

		initialized = true;
		HideAlert();
		StartCoroutine(DoKillAll());
		
		if(isMenu && SaveObjects.I.goShop)
		{
			Show(Main.shop);
			SaveObjects.I.goShop = false;
		}
	}
	
	/// <summary>
	/// Waits ten frames, then deactivates every screen except the current one and any named InGame
	/// or HUD.
	/// </summary>
	public IEnumerator DoKillAll() {
		int k = 0;
		while (k < 10) {
			yield return 0;
			++k;
		}
		foreach(GameObject s in scenes) {
			bool is_ingame = s.name == "InGame";
			bool is_hud = s.name == "HUD";
			if (s != current && !is_ingame && !is_hud) {
				s.SetActive(false);
			}
		}
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape does nothing while FHFFC.Instance.mmusiaIsOpen is set or MagmaMenu.I.canClick
			// is false.
			if(FHFFC.Instance.mmusiaIsOpen || !MagmaMenu.I.canClick) return;
			
			OnBack();
		}
		if(isMenu && Input.GetKeyDown(KeyCode.A))
		{
			showAsk4Rate(false);
		}
	}
	
	//Ask for rate
	public void showAsk4Rate(bool havePub)
	{
		// Once neverAsk is set nothing happens; with havePub banner 1 is hidden first, and an
		// already active dialog is not shown again.
		if(!CloudManager.Instance.neverAsk.val)
		{
			if(havePub)
				PluginScript.Instance.hidePub(1);

			DialogBoxDemoControlScript dialog = CloudManager.Instance.GetComponent<DialogBoxDemoControlScript>();
			if(!dialog.dialbox.gameObject.activeSelf)
			{
				dialog.dialbox.gameObject.SetActive(true);
				dialog.havePub = havePub;
				dialog.show();
			}
		}
	}
	
	public void Show(MonoBehaviour stage) {
		Show(stage.gameObject);
	}
	
	public void Show(GameObject stage) {
		ClosePopup();
		SetCamera(stage, true);
		HideAlert();
		// The previous screen is captured before current changes, so pre_code can hide it in
		// either branch; the layer made active is the new screen's.
		var previous = current;
		System.Action pre_code = delegate {
			if (previous != null) {
				SetState(previous, false);
			}
			if (stage != null) {
				active_layer = stage.layer;
				SuckLess.Get<UICamera>(stage, "Camera").eventReceiverMask = 1 << (int)active_layer;
			}
		};
		// OnLeave reaches the outgoing screen after it is hidden and while current still points to
		// it.
		if (current != null) {
			pre_code();
			current.SendMessage("OnLeave", SendMessageOptions.DontRequireReceiver);
			current = stage;
		} else {
			current = stage;
			pre_code();
		}
		SetState(current, true);
		
		if(current != Main.ingame)
		{
			PlayMusic(0);
		}
		
		// Fires only when the counter is exactly 10 on reaching home, then restarts it from 0.
		if(current == Main.home && numberLaunch.val == 10) //ici uniquement le nombre de launch reel
		{
			showAsk4Rate(false);
			numberLaunch.val = 0;
		}
		
		if(usePromo && isMenu && !isIG)
		{	
			// Spot numbers outside 1 to 3 use spot 1's flag. While that flag is unset, the promo
			// shows on home and hides elsewhere; once set it is only hidden. E.g. PromoForSpot 5
			// with clickPromo false shows it on home.
			if(!Pref.I.clickPromo.Value && (popupPromo.PromoForSpot == 1 || popupPromo.PromoForSpot < 1 || popupPromo.PromoForSpot > 3)
				|| !Pref.I.clickPromo2.Value && popupPromo.PromoForSpot == 2
				|| !Pref.I.clickPromo3.Value && popupPromo.PromoForSpot == 3)
			{
				if(current == Main.home)
				{
					if(!first)
					{
						first = true;
						popupPromo.GetComponent<TweenPosition>().delay = 1;
					}
					else
						popupPromo.GetComponent<TweenPosition>().delay = 0;
					
					popupPromo.showPromo();
				}
				else if(popupPromo.isShow)
					popupPromo.hidePromo();
			}
			else if(Pref.I.clickPromo.Value && (popupPromo.PromoForSpot == 1 || popupPromo.PromoForSpot < 1 || popupPromo.PromoForSpot > 3)
				|| Pref.I.clickPromo2.Value && popupPromo.PromoForSpot == 2
				|| Pref.I.clickPromo3.Value && popupPromo.PromoForSpot == 3)
			{
				if(popupPromo.isShow)
					popupPromo.hidePromo();
			}
		}
	}
	
	/// <summary>
	/// Ids 0 to 3 map to the menu and three ingame tracks, any other id to null; a request is
	/// dropped, not queued, during an earlier switch's 0.5 s delay.
	/// </summary>
	public void PlayMusic(int musicID)
	{
		RefAudioClip music = null;
		
		switch(musicID)
		{
			case 0 : music = SoundEventManager.I.GetComponent<SoundsList>().m_menu; break;
			case 1 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame1; break;
			case 2 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame2; break;
			case 3 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame3; break;
		}
		
		if(!isSwitchingMusic)
			StartCoroutine(playMusicDelay(0.5f, music));
	}
	
	/// <summary>
	/// Other playing tracks get the non-instant stop; the requested loop starts only if the Music
	/// preference is on and it isn't already playing, so the current track is not restarted.
	/// </summary>
	IEnumerator playMusicDelay(float delay, RefAudioClip music)
	{
		isSwitchingMusic = true;
		
		yield return new WaitForSeconds (delay);

		//stop all non-needed musics
		if(music != SoundEventManager.I.GetComponent<SoundsList>().m_menu && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_menu).isPlaying)
			StopMusic(0, false);
		if(music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame1 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame1).isPlaying)
			StopMusic(1, false);
		if(music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame2 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame2).isPlaying)
			StopMusic(2, false);
		if(music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame3 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame3).isPlaying)
			StopMusic(3, false);
		
		if(Pref.I.Music.Value && !SoundEventManager.I.findcfg(music).isPlaying)
			SoundEventManager.I.PlayLoop(music);
		
		isSwitchingMusic = false;
	}
	
	/// <summary>
	/// A track that isn't playing is left alone; instantStop picks the plain StopLoop, otherwise
	/// StopLoop also receives 0.995f.
	/// </summary>
	public void StopMusic(int musicID, bool instantStop = false)
	{
		RefAudioClip music = null;
		
		switch(musicID)
		{
			case 0 : music = SoundEventManager.I.GetComponent<SoundsList>().m_menu; break;
			case 1 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame1; break;
			case 2 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame2; break;
			case 3 : music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame3; break;
		}
		
		if(instantStop)
		{
			if(SoundEventManager.I.findcfg(music).isPlaying)
				SoundEventManager.I.StopLoop(music);
		}
		else
		{
			if(SoundEventManager.I.findcfg(music).isPlaying)
				SoundEventManager.I.StopLoop(music, 0.995f);
		}
	}
	
	public void UpdateMusic()
	{
		if(!musics.Contains(index)) return;
	}
	
	public void ShowPopup(MonoBehaviour p) {
		ShowPopup(p.gameObject);
	}
	
	/// <summary>
	/// The current screen keeps its culling mask, so it stays visible under the popup, but its
	/// event mask is cleared.
	/// </summary>
	public void ShowPopup(GameObject p) {
		if (popup != null) {
			ClosePopup();
		}
		popup = p;
		SetState(popup, true);
		
		if (current != null) {
			SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = 0;
		}
		active_layer = popup.layer;
		
		//update button shop price
		if(p == Main.goodjob_classic)
		{
			if(Pref.I.Money.Value >= CloudManager.Instance.shopPrice && Achievements.I.nb_images_bought.Value < 8)
				shopIndice.gameObject.SetActive(true);
			else
				shopIndice.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// popup is cleared only after OnClosePopup is sent, so handlers of that message still find it
	/// set.
	/// </summary>
	public void ClosePopup() {
		if (popup == null) return;
		var me = popup;
		System.Action pre_code = delegate {
			SetState(me, false);
			if (current != null) {
				active_layer = current.layer;
				SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = 1 << (int)active_layer;
			}
		};
		pre_code();
		popup.SendMessage("OnClosePopup", SendMessageOptions.DontRequireReceiver);
		popup = null;
	}
	
	/// <summary>
	/// Masks the child Camera to the stage's layer or to nothing and toggles it and the stage
	/// object, except a stage named InGame, whose object stays active. After Start, a call matching
	/// the camera's state returns early, so OnEnter is sent only on a real change; back_to_home is
	/// updated even then.
	/// </summary>
	public void SetState(GameObject stage, bool is_active) {
		if(stage == Main.ingame)
			back_to_home = false;
		
		if(stage == Main.home)
			back_to_home = true;

		GameObject camera = SuckLess.Get(stage, "Camera");
		if (initialized && camera.activeInHierarchy == is_active) return;
		System.Action pre_code = delegate {
			SetCameraMask(stage, is_active ? stage.layer : 0);
			camera.SetActive(is_active);
			
			if(stage.name != "InGame")
				stage.SetActive(is_active);
		};
		if (is_active) {
			pre_code();
		} else {
			pre_code();
		}
		if (is_active) {
			stage.SendMessage("OnEnter", SendMessageOptions.DontRequireReceiver);
		}
		
		//If pause : append camera next to another one
		if(stage == Main.pause)
			SetCamera(stage, true);
	}
	
	/// <summary>
	/// Culling and event masks get the same bit: a stage on layer 8 gets 256, and ok false gives 0.
	/// </summary>
	private void SetCamera(GameObject stage, bool ok) {
		int cull = 0;
		if (ok) {
			cull = 1 << stage.layer;
		}
		GameObject camera = SuckLess.Get(stage, "Camera");
		UICamera ucamera = SuckLess.Get<UICamera>(camera);
		SuckLess.Get<Camera>(camera).cullingMask = cull;
		ucamera.eventReceiverMask = cull;
	}
	
	private void SetCameraMask(GameObject stage, int layer) {
		GameObject camera = SuckLess.Get(stage, "Camera");
		UICamera ucamera = SuckLess.Get<UICamera>(camera);
		// Layer 0 maps to an empty mask rather than 1, so 0 doubles as "off".
		int cull = layer == 0 ? 0 : 1 << layer;
		SuckLess.Get<Camera>(camera).cullingMask = cull;
		ucamera.eventReceiverMask = cull;
	}
	
	/// <summary>
	/// In game, back presses the Pause, Continue or Home button depending on the popup; shop and
	/// private zone follow back_to_home; otherwise an open popup closes, or the bs entry for the
	/// current screen is shown.
	/// </summary>
	public void OnBack() {
		if(current == Main.ingame)
		{
			if(popup == null)
			{
				SuckLess.Find<RunClick>(HUD.I, "BTN Pause").OnClick();
				return;
			}
			else if(popup == Main.pause)
			{
				SuckLess.Find<RunClick>(Main.pause, "BTN Continue").OnClick();
				return;
			}
			else if(popup == Main.goodjob_classic || popup == Main.goodjob_twoplayers)
			{
				SuckLess.Find<RunClick>(Main.pause, "BTN Home").OnClick();
				return;
			}
		}
		
		if(current == Main.shop || current == Main.private_zone)
		{
			if(back_to_home){Show(Main.home);return;}
			else{InGame.I.NewGame();return;}
		}
			
		if (popup != null) {
			ClosePopup();
			return;
		}
		for (int i = 0; i < ss.Length; i++) {
			if (ss[i] == current) {
				Show(bs[i]);
				break;
			}
		}
	}
	
	public int IndexOfCurrent() {
		for (int i = 0; i < ss.Length; i++) {
			if (ss[i] == current) {
				return i;
			}
		}
		return -1;
	}
	
	public int index {
		get {
			return IndexOfCurrent();
		}
	}
}
