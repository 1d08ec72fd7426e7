/*
 * Static helpers over the native plugin: the forwarding calls that check PluginScript.Instance
 * return quietly when it is null, and store, leaderboard and achievement calls also skip when
 * CheckAmazon.is_Amazon is set. It also runs coroutines on a shared object, tracks one shown
 * banner id, counts social actions in Achievements before forwarding them, and caches a tablet
 * check from screen size in inches.
 */
using UnityEngine;
using System.Collections;
using System;
using MagmaPluginWrapping_PluginProps;

public class D {
	/// <summary>
	/// Found once, on first StartCoroutine, from the root object /CoroutineManager, which must
	/// carry an EmptyBehaviour.
	/// </summary>
	private static EmptyBehaviour CoroutineManager;
	static bool cached_IsTablet;
	static bool is_cached_IsTablet;

	public static string package_name = "com.renrivan.game.SpotTheDifferences2";

	/// <summary>
	/// Stays -1 until Quit records Time.time.
	/// </summary>
	public static float quittingTime = -1;

	public static PluginScript Plugin {
		get{ return PluginScript.Instance; }
	}

	public static void Log(string t)
	{
	}
	
	public static void log(string t)
	{
		Log(t);
	}

	public static void StartCoroutine(IEnumerator c) {
		if(CoroutineManager == null){
			CoroutineManager = SuckLess.Get<EmptyBehaviour>(GameObject.Find("/CoroutineManager"));
		}

		CoroutineManager.StartCoroutine(c);
	}

	/// <summary>
	/// Disables every camera, waits 0.1 s, then clears to black for ten frames before quitting; it
	/// runs only when started as a coroutine.
	/// </summary>
	public static IEnumerator DoQuit()
	{
		foreach(Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[]) {
			c.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 10; ++i) {
			GL.Clear(true, true, Color.black, 1);
			yield return new WaitForEndOfFrame();
		}
		Application.Quit();		
	}

	public static void logs(params object[] xs) {
		string t = string.Empty;
		foreach(object x in xs) {
			t += (x).ToString();
		}
	}

	/// <summary>
	/// Id of the banner shown by ShowAds, or -1 when none.
	/// </summary>
	private static int id_ads = -1;
	
	public static void track(string t) {
		if (Plugin == null) return;
		Plugin.track(t);
	}
	
	public static void Quit() {
		quittingTime = Time.time;
		Application.Quit();
	}
	
	public static void News() {
		if(Plugin == null) return;
		Plugin.showNews();
	}
	
	public static void Facebook() {
		if(Plugin == null) return;
		global::Achievements.I.nb_facebook.Value ++;
		Plugin.showMagmaFacebook();
	}
	
	public static void GameCenter() {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;

		Plugin.showLeaderboardAchievements();
	}
	
	public static void Achieve(PluginProps.Achievement a, int v) {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;

		// Only a value of 100 or more submits, using the iOS id; lower progress is ignored.
		if (v >= 100) {
			Plugin.submitAchievement(a.idIOS);
		}


	}
	
	public static bool HasGameCenter() {
		if (Plugin == null) return false;
		if (CheckAmazon.is_Amazon) return false;

		return Plugin.isSignedIn();
	}
	
	public static void GameServices(bool connect) {
		if (connect) {
			AndroidPlugin.GameServices.signIn();
		} else {
			AndroidPlugin.GameServices.signOut();
		}
	}
	
	public static void GameCenterLog(bool state) {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;

		if (state) {
			Plugin.GPGSLogin();
		} else {
			Plugin.GPGSLogout();
		}
	}
	
	public static void MoreGames() {
		if (Plugin == null) return;
		global::Achievements.I.nb_more_games.Value ++;
		Plugin.showMoreGames();
		ShowInterstitial ();
	}

	public static void OtherGames() {
		if (Plugin == null) return;
		global::Achievements.I.nb_more_games.Value ++;
		Plugin.showOtherGames ();
		ShowInterstitial ();
	}
	
	public static void AskShare() {
		if (Plugin == null) return;
		DoShare (Plugin.share);
	}
	
	public static void Share() {
		if (Plugin == null) return;
		DoShare (Plugin.share);
	}

	/// <summary>
	/// Substitutes %1s with the translated app name and %2s with Plugin.googlshare, e.g. "Play %1s:
	/// %2s" becomes "Play &lt;name&gt;: &lt;share&gt;"; subject and body are both the title.
	/// </summary>
	private static void DoShare(Action<string, string, string, string> do_share) {
		if (Plugin == null) return;
		global::Achievements.I.nb_share.Value ++;
		string title = TextManager.translate["app_name"];
		string share = Plugin.googlshare;
		string msg = TextManager.translate["res_share"].Replace("%1s", title).Replace("%2s", share);
		string subject = title;
		string body = title;
		do_share(msg, subject, body, share);
	}
	
	public static void Achievements() {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;
		Plugin.showAchievements();
	}
	
	public static void Leaderboard() {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;
		Plugin.showLeaderboards();
	}
	
	public static void HideAds() {
		if (id_ads >= 0) {
			PluginScript.Instance.hidePub(id_ads);
		}
		id_ads = -1;
	}
	
	/// <summary>
	/// Asking for the banner already shown is a no-op; otherwise the previous one is hidden before
	/// the new id is shown and remembered.
	/// </summary>
	public static void ShowAds(int id) {
		if (id == id_ads) return;
		HideAds();
		PluginScript.Instance.showPub(id, 0, 0);
		id_ads = id;
	}
	
	public static void PrivacyPolicy()
	{
		PluginScript.Instance.OnPrivacy();
	}
	
	public static void Newsletter()
	{
		Application.OpenURL(PluginScript.Instance.newsletterURl);
	}
	
	public static void RestorePurchases() {
		if (Plugin == null) return;
		if (CheckAmazon.is_Amazon) return;
		Plugin.restorePurchases();
	}
	
	public static bool IsTablet() {
		// The answer is computed once; a failure or an unknown dpi (0) counts as phone.
		if (is_cached_IsTablet) return cached_IsTablet;
		try {			
			float width_in = Screen.width / Screen.dpi;
			float height_in = Screen.height / Screen.dpi;
			// Diagonal in inches: 1920x1200 at 320 dpi gives 6 by 3.75, about 7.1, so tablet.
			double size = Mathf.Sqrt(width_in * width_in + height_in * height_in);
			// With dpi 0 the float divisions give infinity or NaN instead of throwing, so the dpi
			// test decides.
			cached_IsTablet = Screen.dpi > 0 && size >= 6f;
		} catch(Exception) {
			cached_IsTablet = false;
		}
		is_cached_IsTablet = true;
		return cached_IsTablet;
	}

	public static void ShowInterstitial() {
		AndroidPlugin.Adskit.showInterstitialAd (0);
	}
}
