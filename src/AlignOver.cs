/*
 * Each frame, also in the editor, centers this object on the middle of the target's top-left and
 * bottom-right corners, plus the decalage offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignOver : MonoBehaviour
{
	#region SINGLETON ğŸ’ª
	
	
	#endregion
	
	#region CONST ğŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ

    public GameObject target;

    public Vector2 decalage;
	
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
        Vector2 tl, br, mid;
        tl = target.TopLeft() ?? Vector2.zero;
        // A missing corner counts as the zero vector, so the midpoint then leans toward the
        // origin.
        br = target.BottomRight() ?? Vector2.zero;

        // For example top-left (0,100) and bottom-right (200,0) give (100,50); a decalage of
        // (10,0) moves it to (110,50). The z value is kept.
        mid = 0.5f * (tl + br);
        mid += decalage;

        Vector3 coodz = transform.localPosition;
        coodz.x = mid.x;
        coodz.y = mid.y;

        transform.localPosition = coodz;
    }
	
	#endregion
	
	#region METHODS
	#endregion
}
