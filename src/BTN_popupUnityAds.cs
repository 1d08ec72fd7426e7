/*
 * Drives the Yes and No buttons of the popup that offers a rewarded video for double coins. Both
 * buttons share this script and are told apart by their GameObject names. Start fits the collider
 * to the pressed sprite and finds the popup's tween. Clicking Yes turns double coins on and plays
 * the video. doubleCoins turns the option back off when the video is skipped or fails, and always
 * closes the popup. hidePopup then opens the good-job popup and may ask the player to rate.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BTN_popupUnityAds : MonoBehaviour
{
    #region SINGLETON ğŸ’ª 
    
	
	#endregion
	
	#region CONST ğŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ
	
    public	UISprite	btn_On;
    public	UISprite	btn_Off;
    
    private	UnityEngine.BoxCollider	collider;
    
    private	TweenPosition root_tween;
    
    //popup elements
    public UILabel title;
    public UILabel money;
    public UILabel total;
    
    
	#endregion
	
	#region REFS ğŸœ
	#endregion
	
	#region EVENTHANDLERS â˜„
	#endregion
	
	#region DELEGATES
	#endregion
	
	#region STATIC METHODS
	#endregion
	
	#region MONOBEHAVIOUR METHODS âš¾

    
    void Start ()
    {
        collider = GetComponent<UnityEngine.BoxCollider>();
        // The click area follows the pressed sprite: same position and size, with a depth of 100.
        collider.transform.position = btn_On.transform.position;
        collider.size = new Vector3(btn_On.width, btn_On.height, 100);

        // The popup tween sits on the grandparent, so this button must stay exactly two levels
        // below the popup root.
        root_tween = transform.parent.parent.
            GetComponent<TweenPosition>();
    }
	
	void Update ()
    {

    }

    void OnPress(bool pressed)
    {
        // Pressing shows btn_On and hides btn_Off; releasing swaps them back.
        if (pressed)
        {
            btn_Off.alpha = 0;
            btn_On.alpha = 1;
        }
        else
        {
            btn_Off.alpha = 1;
            btn_On.alpha = 0;
        }

    }

    void OnClick ()
    {
        // Only these two exact GameObject names do anything; any other name ignores the click.
        switch (name)
        {
            case "BTN UnityAds Yes": //true
                if(Pref.I.Sound.Value == true)
                {
                    MakeSound.I.sfx_menu_start.P();
                }

                // Double coins is turned on before the video plays; only the skip and fail results
                // in doubleCoins turn it off.
                DDOL_Mode.Instance.useUnityAds = true;
                PluginScript.Instance.track("unityads/clickyesvideo");
                VideoReward.Instance.Show(doubleCoins);
                break;

            case "BTN UnityAds No": //false
                
                if(Pref.I.Sound.Value == true)
                {
                    MakeSound.I.sfx_menu_back.P();
                }
                PluginScript.Instance.track("unityads/clicknovideo");
                hidePopup();
                break;
        }
    }
    public void doubleCoins( ShowResult result)
    {
        switch ( result )
        {
            case ShowResult.Finished:
                PluginScript.Instance.track("unityads/videofinished/");
                DDOL_Mode.Instance.useUnityAds = true;
                break;
            case ShowResult.Skipped:
                PluginScript.Instance.track("unityads/videoskipped/");
                Automata.I.Alert(TextManager.translate["res_noVideoLater"]);
                //Annule l'option double money !!!!!!!!!!!!
                DDOL_Mode.Instance.useUnityAds = false;
                break;
            case ShowResult.Failed:
                PluginScript.Instance.track("unityads/videofailed/");
                Automata.I.Alert(TextManager.translate["res_noVideoLater"]);
                //Annule l'option double money !!!!!!!!!!!!
                DDOL_Mode.Instance.useUnityAds = false;
                break;
        }
        // Runs for every result, so the popup closes whether or not the video finished.
        hidePopup();
    }
    public void showPopup()
    {
        if (name == "BTN UnityAds Yes")
        {
            title.text = InGame.I.mode.increment_money.ToString();
            // For increment_money = 50 the labels read "50", "50 + 50" and "= 100".
            money.text = InGame.I.mode.increment_money.ToString() + " + " + InGame.I.mode.increment_money.ToString();
            total.text = "= " + (InGame.I.mode.increment_money * 2).ToString();
        }
        root_tween.PlayForward();
    }

    public void hidePopup()
    {
        root_tween.PlayReverse();
        Automata.I.ShowPopup(Main.goodjob_classic);
        // The rating prompt appears only when the counter is exactly 10, and the counter is then
        // reset to 0.
        if (Automata.I.numberGoodJob.val == 10)
        {
            Automata.I.showAsk4Rate(true);
            Automata.I.numberGoodJob.val = 0;
        }

    }
	#endregion
	
	#region METHODS
	#endregion
}
