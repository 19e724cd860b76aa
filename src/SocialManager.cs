using UnityEngine;

public class SocialManager : MonoBehaviour
{
    // Create our url string for the facebook app
    string _officialFBlink = "http://facebook.com/";
    
    /// <summary>
    /// The platform chooses whether the link opens in a browser or an app.
    /// </summary>
    public void LikeUsOnFacebook()
    {
        Application.OpenURL(_officialFBlink);
    }
}
