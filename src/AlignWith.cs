/*
 * Copies the target's local position onto this object every frame, so the two objects overlap only
 * when they share the same parent space.
 */
using UnityEngine;

public class AlignWith : MonoBehaviour
{
	#region SINGLETON ğŸ’ª
	
	
	#endregion
	
	#region CONST ğŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ
	
	public	GameObject	target;
	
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

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the local position, not the world position, so the objects overlap only under the
        // same parent transform.
        transform.localPosition = target.transform.localPosition;
    }
	
	#endregion
	
	#region METHODS
	#endregion
}
