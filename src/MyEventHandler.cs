/*
 * Receives AndroidPlugin callbacks and routes them to game singletons. Ad events go to
 * PluginScript. Sign-in triggers cloud state and achievement loads, and the answers arrive later
 * in GameServices_onStateLoaded and GameServices_onAchievementsLoaded. Store product and purchase
 * results become prices, transactions and consumptions. The static onvideoend event holds one-shot
 * listeners for the end of a video: the first close or reward call invokes them with Finished,
 * then resets the event to a no-op so they do not fire again.
 */
using System;
using System.Collections.Generic;
using AndroidPlugin;
using UnityEngine;
using UnityEngine.Advertisements;

public class MyEventHandler : AndroidPlugin.EventHandler
{

    /// <summary>
    /// Starts as an empty lambda, so the invocations below always have a target even when nobody
    /// subscribed. Only this class can reassign it, and it does so after each close or reward.
    /// </summary>
    public static event Action<ShowResult> onvideoend = r => { };

    public override void Adskit_onInterstitialAdLoaded(int index)
	{
        PluginScript.Instance.NotifyInterstitielLoaded();
	}

    public override void Adskit_onInterstitialAdClosed(int index)
	{
        PluginScript.Instance.NotifyInterstitielClosed();
	}

	public override void Adskit_onVideoLoaded(int index)
	{
        // The slot index is passed to PluginScript before logging, so the plugin learns that this
        // slot is ready.
        PluginScript.Instance.Adskit_onVideoLoaded(index);      
		Debug.Log ("Adskit_onVideoLoaded (" + index + ")");
	}

	public override void Adskit_onVideoClosed(int index)
	{                
		Debug.Log ("Adskit_onVideoClosed (" + index + ")");
		// Close and reward both report Finished. Because the event is reset right after, whichever
		// arrives first notifies the subscribers, and the second only reaches the no-op.
		onvideoend (UnityEngine.Advertisements.ShowResult.Finished);
		onvideoend = r => {};
        // A reload for the same slot index is requested after every close and every reward.
        PluginScript.Instance.Adskit_reload(index);
	}

	public override void Adskit_onVideoReward(int index)
	{        
		Debug.Log ("Adskit_onVideoReward (" + index + ")");
		onvideoend (UnityEngine.Advertisements.ShowResult.Finished);	
		onvideoend = r => {};        
        PluginScript.Instance.Adskit_reload(index);
	}

	public override void Adskit_onVideoAdFailedToLoad(int index)
	{
		Debug.Log ("Adskit_onVideoAdFailedToLoad (" + index + ")");
	}

	public override void Adskit_onVideoAdLeftApplication(int index)
	{
		Debug.Log ("Adskit_onVideoAdLeftApplication (" + index + ")");
	}

	public override void Adskit_onVideoAdOpened(int index)
	{
		Debug.Log ("Adskit_onVideoAdOpened (" + index + ")");
	}

	public override void Adskit_onVideoStarted(int index)
	{
	}
		

	public override void Mmusia_AppOfTheDayReady(string key)
	{	
		// The Unity object's implicit bool is false when the instance is missing or destroyed, so
		// the key is only forwarded to a live AppOfTheDayU5.
		if (AppOfTheDayU5.Instance)
			AppOfTheDayU5.Instance.AppOfTheDayReady(key);
	}


	public override void GameServices_onSignInFailed(){
        Debug.Log("SignIn FAILED");
	}

	/// <summary>
	/// Requests cloud state slot 0 and the achievement list, whose results come back through the
	/// two callbacks below. It then lets Achievements react to the sign-in.
	/// </summary>
	public override void GameServices_onSignInSucceeded(){
        AndroidPlugin.GameServices.AppState.load(0);
        Debug.Log("SignIn SUCCESS");
        AndroidPlugin.GameServices.Achievements.load();
        Achievements.I.OnSignIn();
	}

    public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) {

        // On Amazon builds the loaded state is ignored, and CloudManager receives nothing.
        if(CheckAmazon.is_Amazon)
            return;

        CloudManager.Instance.dataReceived(data);
    }

	/// <summary>
	/// Restores local progress from the server list: each unlocked achievement forces its counter
	/// to the value that unlocks it. Counters only move upward, so "Competitive Friends" lifts
	/// nb_2players from 3 to 10 but leaves 25 as it is. Entries that are not unlocked, and names
	/// not listed, change nothing.
	/// </summary>
	public override void GameServices_onAchievementsLoaded(int statusCode, System.Collections.Generic.List<AndroidPlugin.GameServices.Achievements.Achievement> data)
	{
        Debug.Log("//--//" + "load achievements SUCCESS");
        foreach (AndroidPlugin.GameServices.Achievements.Achievement inf in data) 
        {	
            Debug.LogWarning(inf.name);
            if (inf.state != AndroidPlugin.GameServices.Achievements.Achievement.State.UNLOCKED)
                continue;
            
            Debug.Log("//--//" + inf.name + " unlocked");
            switch (inf.name) 
            {
                case "Magma Mobile Fan":
                        if (Achievements.I.nb_facebook.Value < 1)
                            Achievements.I.nb_facebook.Value = 1;
                    break;
                case "Share Your Joy":
                    if (Achievements.I.nb_share.Value < 1)
                        Achievements.I.nb_share.Value = 1;
                    break;
                case "More Games":
                    if (Achievements.I.nb_more_games.Value < 1)
                        Achievements.I.nb_more_games.Value = 1;
                    break;
                case "One Star":
                    if (Achievements.I.nb_images_1_stars.Value < 1)
                        Achievements.I.nb_images_1_stars.Value = 1;
                    break;
                case "Two Stars":
                    if (Achievements.I.nb_images_2_stars.Value < 1)
                        Achievements.I.nb_images_2_stars.Value = 1;
                    break;
                case "Three Stars":
                    if (Achievements.I.nb_images_3_stars.Value < 1)
                        Achievements.I.nb_images_3_stars.Value = 1;
                    break;
                // The two time records work the other way: any positive value is brought down to
                // 0.
                case "The Ultimate Discovery":
                    if (Achievements.I.worst_diff_time_found.Value > 0)
                        Achievements.I.worst_diff_time_found.Value = 0;
                    break;
                case "Sprint to the Finish Line":
                    if (Achievements.I.best_time_image.Value > 0)
                        Achievements.I.best_time_image.Value = 0;
                    break;                    
                case "A Friendly Game":
                    if (Achievements.I.nb_2players.Value < 1)
                        Achievements.I.nb_2players.Value = 1;
                    break;
                // The three two-player achievements share nb_2players with thresholds 1, 10 and
                // 50. Since each only raises the value, the highest unlocked threshold wins
                // whatever order the list arrives in.
                case "Competitive Friends":
                    if (Achievements.I.nb_2players.Value < 10)
                        Achievements.I.nb_2players.Value = 10;
                    break;
                case "Who is the best Spotter?":
                    if (Achievements.I.nb_2players.Value < 50)
                        Achievements.I.nb_2players.Value = 50;
                    break;
                case "Star Collector":
                    if (Achievements.I.nb_images_with_3stars.Value < 10)
                        Achievements.I.nb_images_with_3stars.Value = 10;
                    break;

                case "Starting my collection":
                    if (Achievements.I.nb_images_bought.Value < 1)
                        Achievements.I.nb_images_bought.Value = 1;
                    break;
                case "I want'em All!":
                    if (Achievements.I.nb_images_bought.Value < 8)
                        Achievements.I.nb_images_bought.Value = 8;
                    break;
                case "Let's call it Training":
                    if (Achievements.I.nb_full_lost.Value < 1)
                        Achievements.I.nb_full_lost.Value = 1;
                    break;
                case "You are clearly the Best!":
                    if (Achievements.I.nb_2players_full_lost.Value < 1)
                        Achievements.I.nb_2players_full_lost.Value = 1;
                    break;
                case "Status Quo":
                    if (Achievements.I.nb_2players_equality.Value < 1)
                        Achievements.I.nb_2players_equality.Value = 1;
                    break;
                case "Blind Eye":
                    if (Achievements.I.nb_3stars_blind.Value < 1)
                        Achievements.I.nb_3stars_blind.Value = 1;
                    break;
                case "You are so Fast!":
                    if (Achievements.I.nb_3stars_hard.Value < 1)
                        Achievements.I.nb_3stars_hard.Value = 1;
                    break;
                case "Precision is your Last Name":
                    if (Achievements.I.nb_images_3_stars_no_errors.Value < 1)
                        Achievements.I.nb_images_3_stars_no_errors.Value = 1;
                    break;
                // Enigma #n maps to Loader.I.levels[n-1], so #1 uses index 0 and #12 uses index
                // 11, and the level's special_spot is set to at least 1.
                case "#1 Theater Enigma":
                    if (Loader.I.levels[0].special_spot.Value < 1)
                        Loader.I.levels[0].special_spot.Value = 1;
                    break;
                case "#2 Park Enigma":
                    if (Loader.I.levels[1].special_spot.Value < 1)
                        Loader.I.levels[1].special_spot.Value = 1;
                    break;
                case "#3 Dream Enigma":
                    if (Loader.I.levels[2].special_spot.Value < 1)
                        Loader.I.levels[2].special_spot.Value = 1;
                    break;
                case "#4 Class Photo Enigma":
                    if (Loader.I.levels[3].special_spot.Value < 1)
                        Loader.I.levels[3].special_spot.Value = 1;
                    break;
                case "#5 Birthday Party Enigma":
                    if (Loader.I.levels[4].special_spot.Value < 1)
                        Loader.I.levels[4].special_spot.Value = 1;
                    break;
                case "#6 Forest Enigma":
                    if (Loader.I.levels[5].special_spot.Value < 1)
                        Loader.I.levels[5].special_spot.Value = 1;
                    break;
                case "#7 Zoo Enigma":
                    if (Loader.I.levels[6].special_spot.Value < 1)
                        Loader.I.levels[6].special_spot.Value = 1;
                    break;
                case "#8 Ski Enigma":
                    if (Loader.I.levels[7].special_spot.Value < 1)
                        Loader.I.levels[7].special_spot.Value = 1;
                    break;
                case "#9 Dream 2 Enigma":
                    if (Loader.I.levels[8].special_spot.Value < 1)
                        Loader.I.levels[8].special_spot.Value = 1;
                    break;
                case "#10 Laboratory Enigma":
                    if (Loader.I.levels[9].special_spot.Value < 1)
                        Loader.I.levels[9].special_spot.Value = 1;
                    break;
                case "#11 Fantasy Enigma":
                    if (Loader.I.levels[10].special_spot.Value < 1)
                        Loader.I.levels[10].special_spot.Value = 1;
                    break;
                case "#12 Food Enigma":
                    if (Loader.I.levels[11].special_spot.Value < 1)
                        Loader.I.levels[11].special_spot.Value = 1;
                    break;
                default:
                    break;
            }
        }
    }

	public override void Inapp_onProductDetails(List<AndroidPlugin.Inapp.ProductDetails> data) {

        Debug.Log("Inapp_onProductDetails");

        // Each product's price is handed to PluginScript keyed by its productId.
        foreach (AndroidPlugin.Inapp.ProductDetails inf in data) {

            PluginScript.Instance.retrievePrice(inf.productId, inf.price);
        }
	}

	public override void Inapp_onPurchaseDetails(List<AndroidPlugin.Inapp.PurchaseDetails> data) {
        // A batch of purchases goes through exactly the same handling as a single purchase
        // callback, one entry at a time.
        data.ForEach(this.Inapp_onPurchase); 
	}

	public override void Inapp_onPurchase(AndroidPlugin.Inapp.PurchaseDetails data){
		Debug.Log("Inapp_onPurchase " + data.verified + " " + PluginScript.Instance.testInapp + " " + data.purchaseState + " " + data.productId);

        // Any purchase whose verified flag equals PluginScript.Instance.testInapp is dropped
        // before any transaction is recorded or any item is consumed.
        if (data.verified == PluginScript.Instance.testInapp)
            return;

        // purchaseState "0" maps to InAppBuyed and "2" to InAppRefound. Every other string, for
        // example "1", becomes InAppFailed.
        var transType = (data.purchaseState == "0" ?
                                                PluginProps.InAppType.InAppBuyed :
                                                data.purchaseState == "2" ?
                                                PluginProps.InAppType.InAppRefound :
                                                PluginProps.InAppType.InAppFailed);

        bool purchased = transType == PluginProps.InAppType.InAppBuyed;

        // The transaction is reported before consumption, so PluginScript sees the result even
        // when no listInApp entry matches.
        PluginScript.Instance.transaction(purchased, transType, data.productId);

        // For bought or refunded purchases, every listInApp entry whose identifier matches the
        // product id, ignoring case, is consumed through its purchase token if it is marked
        // consumable. Failed purchases consume nothing.
        foreach(PluginProps.InApp inapps in PluginScript.Instance.listInApp)
        {
            if (transType == PluginProps.InAppType.InAppRefound || transType == PluginProps.InAppType.InAppBuyed)
            {
                if (inapps.identifier.ToLower() == data.productId.ToLower())
                {
                    if (inapps.consumable)
                        AndroidPlugin.Inapp.consumePurchase(data.purchaseToken);
                }
            }
        }
	}
}
