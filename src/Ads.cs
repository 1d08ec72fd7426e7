/*
 * Decides each frame whether a banner is shown, hidden, or shown in its square form, based on the
 * current screen, the open popup, the screen size and whether an in-app purchase was made. The
 * result goes to D.ShowAds or D.HideAds, and the public flags are left for other scripts, such as
 * AdsAlign, to read.
 */
using UnityEngine;
using Prime31;

public class Ads : MonoBehaviour
{

    #region SINGLETON ðŸ’ª
  
  private static	Ads		instance	= null;
  public static Ads I { get { return instance; } }
  
  #endregion
	
    #region CONST ðŸ’©

    #endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ

    /// <summary>
    /// Cleared at the start of every Update and set again only when the square form is chosen.
    /// </summary>
    public bool has_square = false;
    /// <summary>
    /// True only on screens larger than 480 by 320 while the good-job or pause popup is open.
    /// </summary>
    public bool can_square = false;
    public int visible = -1;

    #endregion
	
	#region REFS ðŸœ
	#endregion
	
	#region EVENTHANDLERS â˜„
	#endregion
	
	#region DELEGATES
	#endregion
	
	#region STATIC METHODS
	#endregion
	
	#region MONOBEHAVIOUR METHODS âš¾

    void Awake()
    {
      if (instance != null && instance != this)
      {
        Destroy(this);
        Destroy(gameObject);
        return;
      }
      
      instance = this;
    }

    void Update()
    {
        has_square = false;

        GameObject current_game_object = Automata.I.current;
        GameObject popup = Automata.I.popup;

        bool has_ads = ((current_game_object == Main.home) ||
                       (  current_game_object == Main.ingame &&
                        ( popup == null )));

        can_square = (      (UnityEngine.Screen.width > 480)
                        &&  (UnityEngine.Screen.height > 320)
                        &&  (  ( popup == Main.goodjob_classic )
                            || ( popup == Main.pause )
                        )
                    );

        has_ads = !has_ads;

        // Any in-app purchase turns ads off for the rest of this frame, whatever the screen.
        if(SaveObjects.I != null && SaveObjects.I.nb_inapp > 0)
        {
            has_ads = false;
            Debug.Log("has_ads = " + has_ads + " because inapp >= " + SaveObjects.I.nb_inapp);
        }
        if (!has_ads)
        {
            D.HideAds();
            visible = -1;
        }
        else
        {
            // The argument 1 is only passed in-game when can_square holds; every other shown case
            // passes 0.
            if (current_game_object == Main.ingame)
            {
                if(can_square)
                {
                    if (!CloudManager.Instance.GetComponent<DialogBoxDemoControlScript>().dialbox.gameObject.activeSelf)
                    D.ShowAds(1);
                    has_square = true;
                }
                else
                {
                    D.ShowAds(0);
                }
            }
            else 
            {
                D.ShowAds(0);
            }
        }
    }

    #endregion
	
	#region METHODS

    #endregion

}
