/*
 * Checks once in Awake whether the app runs on Amazon and stores the answer in the static
 * is_Amazon for other scripts to read.
 */
using UnityEngine;
using AndroidPlugin;
using PluginSpecificClasses;

public class CheckAmazon : MonoBehaviour
{
    #region SINGLETON ğŸ’ª 

    private static CheckAmazon _instance;

    #endregion

    #region CONST

    #endregion

    #region FIELDS

    /// <summary>
    /// Stays at its default false until Awake runs, so code that reads it earlier sees false.
    /// </summary>
    public static bool is_Amazon = false;

    #endregion

    #region PROPS

    public static CheckAmazon Instance { get { return _instance; } }

    #endregion

    #region EVENTHANDLERS

    #endregion

    #region METHODS

    void Awake()
    {
        // A duplicate removes itself and its GameObject before the check runs, so only the first
        // instance sets the flag.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            Destroy(gameObject);
            return;
        }

        _instance = this;

        if (AndroidPlugin.Core.IsAmazon())
        {
            is_Amazon = true;
        }
        else if (!AndroidPlugin.Core.IsAmazon())
        {
            is_Amazon = false;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {

    }

    

    #endregion
}
