/*
 * IS_AMAZON returns false here, so the first Update always removes this component and leaves its
 * GameObject in place.
 */
using UnityEngine;

public class Amazon : MonoBehaviour
{
    #region CONST

    #endregion

    #region FIELDS

    #endregion

    #region PROPS

    public static bool IS_AMAZON
    {
        get
        {
            return false;
        }
    }

    #endregion

    #region EVENTHANDLERS

    #endregion

    #region METHODS

    public void Update()
    {
        if (!IS_AMAZON)
        {
            Destroy(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    #endregion
}
