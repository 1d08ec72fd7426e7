// Stand-in for the mobile plugin: PluginScript, the game-facing object of the plugin that the scene holds.
// It prints one "[plugin] " line for each outside action and delivers the plugin's answers once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using AndroidPlugin;

public class PluginScript : MonoBehaviour {
	private static PluginScript instance;

	public static PluginScript Instance {
		get { return instance; }
	}

	/// <summary>
	/// The game's products, set by the scene: the whole pack first, then each picture.
	/// </summary>
	public List<PluginProps.InApp> listInApp = new List<PluginProps.InApp>();

	/// <summary>
	/// Test builds accept only unverified purchases; the store's purchases are verified.
	/// </summary>
	public bool testInapp = false;

	public string googlshare = "https://play.google.com/store/apps/details?id=" + D.package_name;
	public string newsletterURl = "https://example.com/newsletter";

	public event Action<string, string> InAppPrice;
	public event Action<bool, PluginProps.InAppType, string> InAppTransaction;

	void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The store is asked for the prices of the listed products.
	/// </summary>
	void Start() {
		List<string> ids = new List<string>();
		foreach (PluginProps.InApp p in listInApp) {
			ids.Add(p.identifier);
		}
		Inapp.QueryPrices(ids);
	}

	void Update() {
		Core.Deliver();
	}

	void OnDestroy() {
		if (instance == this) instance = null;
	}

	public void track(string t) {
		Core.Print("track " + t);
	}

	// Links and sharing

	public void showNews() {
		Core.Print("show news");
	}

	public void showMagmaFacebook() {
		Core.Print("open facebook page");
	}

	public void showMoreGames() {
		Core.Print("show more games");
	}

	public void showOtherGames() {
		Core.Print("show other games");
	}

	public void OnPrivacy() {
		Core.Print("show privacy policy");
	}

	public void showPromo() {
		Core.Print("show promo");
	}

	public void share(string msg, string subject, string body, string url) {
		Core.Print("share \"" + subject + "\" " + url + ": " + (msg ?? string.Empty).Replace("\n", " "));
	}

	// Ads

	private static string PubName(int id) {
		return id == 0 ? "banner" : id == 1 ? "square" : id.ToString();
	}

	public void showPub(int id, int x, int y) {
		Core.Print("ad shown: " + PubName(id));
	}

	public void hidePub(int id) {
		Core.Print("ad hidden: " + PubName(id));
	}

	public void NotifyInterstitielLoaded() {
	}

	public void NotifyInterstitielClosed() {
	}

	public void Adskit_onVideoLoaded(int index) {
	}

	public void Adskit_reload(int index) {
		Core.Print("video reload " + index);
	}

	// Billing

	/// <summary>
	/// A price from the store: kept on the product and passed on.
	/// </summary>
	public void retrievePrice(string productId, string price) {
		foreach (PluginProps.InApp p in listInApp) {
			if (p.identifier != null && p.identifier.ToLower() == productId.ToLower()) {
				p.price = price;
				if (InAppPrice != null) InAppPrice(p.identifier, price);
			}
		}
	}

	public void showBuyFeature(string id, string title, string desc, string track) {
		Core.Print("buy request " + id + " \"" + title + "\" (" + track + ")");
		Inapp.Purchase(id);
	}

	public void transaction(bool buy, PluginProps.InAppType type, string identifier) {
		if (InAppTransaction != null) InAppTransaction(buy, type, identifier);
	}

	public void restorePurchases() {
		Inapp.Restore();
	}

	// Game services and cloud

	public bool isSignedIn() {
		return GameServices.isSignedIn();
	}

	public void GPGSLogin() {
		GameServices.signIn();
	}

	public void GPGSLogout() {
		GameServices.signOut();
	}

	public void unlockAchievement(PluginProps.Achievement a) {
		if (a == null) return;
		Core.Print("achievement unlocked " + a.idAndroid);
		GameServices.Unlock(a.idAndroid);
	}

	public void submitAchievement(string id) {
		Core.Print("achievement submitted " + id);
		GameServices.Unlock(id);
	}

	public void submitScore(int leaderboard, int score) {
		Core.Print("score " + leaderboard + ": " + score);
		GameServices.Score(leaderboard, score);
	}

	public void showAchievements() {
		Core.Print("show achievements");
	}

	public void showLeaderboards() {
		Core.Print("show leaderboards");
	}

	public void showLeaderboardAchievements() {
		Core.Print("show leaderboards and achievements");
	}

	public void initCloud() {
		Core.Print("cloud init");
	}

	public void saveDataForCloud(byte[] data) {
		GameServices.Save(data);
		Core.Print("cloud save " + data.Length + " bytes");
	}
}
