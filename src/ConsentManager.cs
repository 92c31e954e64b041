/*
 * Handles a consent screen's buttons: accepting stores a flag in player preferences and loads the
 * Menu scene, while the other two buttons open web pages in a browser.
 */
using UnityEngine;

public class ConsentManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ClickAccept()
    {
        // PlayerPrefs keeps this value across app sessions, so the acceptance stays recorded after
        // restart.
        PlayerPrefs.SetInt("AcceptConsent", 1);
        Application.LoadLevel("Menu");
    }
    public void ClickPrivacy()
    {
        Application.OpenURL("https://www.appodeal.com/privacy-policy");
    }
    public void ClickOptout()
    {
        Application.OpenURL("https://www.appodeal.com/sdk_opt_out");
    }
}
