using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;


public class FacebookSharing : MonoBehaviour
{
    //BUTTON CLICK TO OPEN FACEBOOK SHARE MENU
    public  void FacebookShare()
    {
        Uri facebookSharingIcon = new Uri("https://" + webURL);
        Uri sharingLinkToShare = new Uri("https://media.example/share_card.png");
        // Title and description are passed as they are, and the fourth argument is the preview
        // image shown with the link.
        FB.ShareLink(facebookSharingIcon, shareLinkTitle, sharingDecription, sharingLinkToShare);
    }
     public string shareLinkTitle = "Test Facebook Sharing"; // Title of the shared post
    public string webURL = "www.sharing.example"; // Link that is shared, without its "https://"
    public string sharingDecription = "The example app shared this link"; // Description that appears with the post/link
}
