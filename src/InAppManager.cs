/*
 * Tracks store prices and handles purchase results for an unlock-all pack and per-level items.
 * Unless the build is for Amazon, Start subscribes OnInApp and OnInAppPrice to PluginScript events
 * and replays prices already in listInApp. OnDisable and OnDestroy unsubscribe. BuyInApp asks the
 * plugin to show a confirmation. The plugin's transaction event then reaches OnInApp, which
 * unlocks content and counts the purchase. Instance is whichever object ran Awake last.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour {

    public const int idPack001 = 0;
    public const string pack001 = "com.renrivan.game.std2.imageall";

	private static InAppManager instance;

    private bool inAppReady = false;

    /// <summary>
    /// Shows the translated "buy" text until a price for pack001 arrives.
    /// </summary>
    public string pack001_price = string.Empty;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public static InAppManager Instance{
		get { return instance;}
	}

	void Start () {
        if (CheckAmazon.is_Amazon) return;

        pack001_price = TextManager.translate["buy"];

        inAppReady = false;
        PluginScript.Instance.InAppTransaction += OnInApp;
        PluginScript.Instance.InAppPrice += OnInAppPrice;

        checkInAppPrice();
	}
    void OnDisable() { Remove_OnChange(); }
    void OnDestroy() { Remove_OnChange(); }
    /// <summary>
    /// Mirrors Start's guard: on Amazon nothing was subscribed, and the null check covers a plugin
    /// destroyed before this object.
    /// </summary>
    void Remove_OnChange() {
        if (CheckAmazon.is_Amazon) return;
        if (PluginScript.Instance == null) return;

        PluginScript.Instance.InAppTransaction -= OnInApp;
        PluginScript.Instance.InAppPrice -= OnInAppPrice;
    }

	public void Refresh() {
    }

    public void checkInAppPrice()
    {
        if (CheckAmazon.is_Amazon) return;

        // Prices fetched before the subscription would never reach the events, so they are pushed
        // through OnInAppPrice here. Entries with an empty price are skipped.
        for (int i = 0; i < PluginScript.Instance.listInApp.Count; ++i)
        {
            if (!string.IsNullOrEmpty(PluginScript.Instance.listInApp[i].price))
            {
                OnInAppPrice(PluginScript.Instance.listInApp[i].identifier, PluginScript.Instance.listInApp[i].price);
            }
        }
    }
    public void OnInAppPrice(string identifier, string price)
    {
        // A price for any identifier marks the store ready, not only pack001.
        inAppReady = true;

        if (identifier == pack001)
        {
            pack001_price = price;
        }
        else
        {
            // Any identifier other than pack001 is looked up as a level, and the price is stored
            // on that level.
            Loader.Level l = Loader.I.FindLevel(identifier);
            l.price = price;
        }
    }

	public void BuyInApp(string id){
        // No purchase can start until at least one price has been delivered.
        if (!inAppReady) return;

		if (CheckAmazon.is_Amazon) return;

		D.track ("InApp/tryBuy/" + id);

		string title, desc;
		if (id == pack001) {
			title = TextManager.translate["inapp_all_title"];
			desc = TextManager.translate["inapp_all_desc"];
		} else {
			title = TextManager.translate["inapp_image_title"];
			desc = TextManager.translate["inapp_image_desc"];
		}

        //Show in app popup confirmation
        PluginScript.Instance.showBuyFeature(id, title, desc, "Try buy - " + id);
    }
	
	/// <summary>
	/// Gives lowercase text for the tracking path built in OnInApp.
	/// </summary>
	public static string string_of_bool(bool b) {
		if (b) return "true";
		return "false";
	}
	
	public static string string_of_inapptype(PluginProps.InAppType t) {
		switch (t) {
		case PluginProps.InAppType.InAppNoPayment: return "NoPayment";
		case PluginProps.InAppType.InAppNoWantToBuy: return "NoWantToBuy";
		case PluginProps.InAppType.InAppWantToBuy: return "WantToBuy";
		case PluginProps.InAppType.InAppFailed: return "Failed";
		case PluginProps.InAppType.InAppRestored: return "Restored";
		case PluginProps.InAppType.InAppRestoredFailed: return "RestoredFailed";
		case PluginProps.InAppType.InAppBuyed: return "Buyed";
		}
		return "Unknown";
	}
	
	// handle purchases notifications
    public void OnInApp(bool buy, PluginProps.InAppType type, string identifier)
	{
		D.track ("InApp/OnInApp/buy-" + string_of_bool(buy) + "/type-" + string_of_inapptype(type) + "/" + identifier);

        // Only Restored and Buyed act. Every other type, InAppFailed included, ends after the
        // tracking call.
        switch (type)
        {
		case PluginProps.InAppType.InAppFailed:
			break;
		case PluginProps.InAppType.InAppRestored:
		case PluginProps.InAppType.InAppBuyed:
			if (buy) {
				bool ok = false;

				switch (identifier) {
				// The test product leaves ok false, so it neither counts nor plays the buy sound.
				case "android.test.purchased"://test inapp
					break;
				case pack001:
					Shop.unlockAll();
					ok = true;
					break;
				default:
					// A level purchase counts only if Shop.unlock reports success.
					ok = Shop.unlock(identifier);
					break;
				}

				if (ok) {
					D.track("InApp/buyOK/" + identifier);
					// Restores go through here too, so a restored purchase also increments this
					// counter.
					Achievements.I.nb_inapp.Value = Achievements.I.nb_inapp.Value + 1;

					Extend_Sound.P(MakeSound.I.sfx_menu_buy);//inapp buy
				}
			}
			break;
        }
    }
}
