/*
 * Initialises the Facebook SDK on first Awake; if it is already initialised, logs an app
 * activation instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
public class FacebookInit : MonoBehaviour
{
    private void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(null, null, null);
        }
        else
        {
            FB.ActivateApp();
        }
    }
}
