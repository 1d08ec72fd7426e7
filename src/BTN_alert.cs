/*
 * A button that, when NGUI sends it a click, tells Automata to hide the alert at once.
 */
using UnityEngine;

public class BTN_alert : MonoBehaviour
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

    void Start()
    {
    }

    void Update()
    {

    }

    void OnClick()
    {
        // The coroutine is stopped before HideAlert so the alert is hidden right away.
        StopCoroutine(Automata.I.DoHideAlert());
        Automata.I.HideAlert();
    }
	
	#endregion
	
	#region METHODS
	#endregion
}
