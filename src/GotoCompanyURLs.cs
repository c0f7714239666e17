using UnityEngine;

public class GotoCompanyURLs : MonoBehaviour {

    //function to open a url linking to an external site
    public void GoToWebsite(string websiteURL)
    {
        Application.OpenURL(websiteURL);
    }
}
