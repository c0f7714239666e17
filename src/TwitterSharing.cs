/*
 * Opens the tweet intent page in a browser, with descriptionParam, a "Visit" line and the
 * https-prefixed appStoreLink URL-escaped into its text parameter.
 */
using UnityEngine;
using UnityEngine.UI;


public class TwitterSharing : MonoBehaviour
{
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";
    public string descriptionParam;
    public string appStoreLink = "www.sharing.example";

    //BUTTON FUNCTION
    public void ShareToTwitter()
    {
        Application.OpenURL(TWITTER_ADDRESS +
   "?text=" + WWW.EscapeURL(descriptionParam + "\nVisit " + "\n" + "https://" + appStoreLink));
    }
}
