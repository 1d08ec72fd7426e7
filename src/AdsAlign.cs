/*
 * Shifts this object left and down each frame by an amount that depends on whether Ads chose the
 * square form. The amount is smaller on tablets. The script also sets the extra width that
 * PSD_ScreenSize reserves for the ad.
 */
using UnityEngine;

public class AdsAlign : MonoBehaviour
{
	#region SINGLETON ğŸ’ª
	
	
	#endregion
	
	#region CONST ğŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ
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

    void Update()
    {
        bool is_square = Ads.I.has_square;
        // With the square form the base shift is -120: halved to -60 on tablets, or -80 on
        // non-tablets narrower than 1000 pixels. Without it the shift is 0.
        float w = (is_square) ? -120 : 0;

        if(D.IsTablet())
        {
            w /= 2.0f;
        }
        else
        if(is_square && UnityEngine.Screen.width < 1000)
        {
            w = -80;
        }


        Vector3 coodz = transform.localPosition;
        coodz.x = w;
        // The vertical shift is half the horizontal one, so -120 becomes (-120, -60).
        coodz.y = w / 2;

        transform.localPosition = coodz;

        PSD_ScreenSize ss = gameObject.GetComponent<PSD_ScreenSize>();
        if(ss != null)
        {
            // The result is 300 for the square form on screens under 1000 wide, 200 for the square
            // form otherwise, and 0 when there is no square form.
            ss.ads_width_fix = ((is_square) && UnityEngine.Screen.width < 1000) ? 300 : 200;
            ss.ads_width_fix = (is_square) ? ss.ads_width_fix : 0;
        }
    }

    #endregion
	
	#region METHODS
	#endregion
}
