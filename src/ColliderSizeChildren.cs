/*
 * Sizes this object's BoxCollider once, on the first Update, to cover the UI size of the object
 * and its children plus a border.
 */
using UnityEngine;

public class ColliderSizeChildren : MonoBehaviour
{
	#region SINGLETON ğŸ’ª
	
	
	#endregion
	
	#region CONST ğŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ

    public bool debug = false;
    public bool computed = false;
    public Vector2 border = Vector2.zero;
	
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
        if(computed) { return; }
        // The flag is set before Compute runs, so a missing corner or size is not retried unless
        // computed is cleared again.
        computed = true;
        Compute();
    }
	
	#endregion
	
	#region METHODS

    void Compute()
    {
        Vector2? v0 = gameObject.TopLeft();
        if(!v0.HasValue) { return; }

        Vector2? s = gameObject.UISize(debug);
        if(!s.HasValue) { return; }

        // Gets the BoxCollider through SuckLess.Get, the same helper used for other components in
        // this code.
        UnityEngine.BoxCollider bc = SuckLess.Get<BoxCollider>(gameObject);

        Vector2 ss = s.Value;
        Vector2 v = v0.Value;

        bc.size = new Vector3(ss.x + border.x, ss.y + border.y, 1f);
        // The center lies half the size to the right of and below the top-left corner. A top-left
        // of (10,50) with size (100,40) gives center (60,30); with a border of (20,10) the size
        // becomes (120,50) and the center (70,25).
        bc.center = new Vector3(v.x + bc.size.x / 2f, v.y - bc.size.y / 2f, 1f);
    }

    #endregion
}
