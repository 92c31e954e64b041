/*
 * Drives the Appodeal ad library for the game. In scene 0, and only after the player has accepted
 * consent, Start configures and initializes banners, interstitials and rewarded videos, registers
 * this object as the listener for all three, and polls until a banner view is ready to show it.
 * Awake keeps one scene 0 instance alive across scene loads, so the registered callbacks reach an
 * object that still exists. UI code calls the public Show methods, and ShowRewarded picks the
 * popup owner by scene index. When a rewarded video finishes, onRewardedVideoFinished reads
 * pending purchase flags from PlayerPrefs, applies the matching reward, clears those flags and
 * refreshes the shop UI.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdManager : MonoBehaviour, IBannerAdListener, IInterstitialAdListener, IPermissionGrantedListener, IRewardedVideoAdListener
{

    void Start()
    {
        // GetInt returns 0 for a missing key, so until "AcceptConsent" has been saved as 1 nothing
        // is configured or registered here, and no banner polling starts; revisiting scene 0 with
        // a new instance repeats the whole setup.
        if (Application.loadedLevel == 0 &&  PlayerPrefs.GetInt("AcceptConsent") == 1)
        {
            string appKey = "YOUR_APPODEAL_APP_KEY";
            // Location and storage permission checks are turned off and four networks are excluded
            // before initialize runs; the three ad types are OR-ed into one bit mask so a single
            // initialize call covers them all.
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            Appodeal.disableNetwork("facebook");
            Appodeal.disableNetwork("flurry");
            Appodeal.disableNetwork("mopub");
            Appodeal.disableNetwork("mobvista");
            Appodeal.setTabletBanners(true);
            Appodeal.setSmartBanners(false);
            Appodeal.initialize(appKey, Appodeal.BANNER_VIEW | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);

            // Banner callbacks
            Appodeal.setBannerCallbacks(this);
            // Interstitial callbacks
            Appodeal.setInterstitialCallbacks(this);
            //Rewarded Video callbacks
            Appodeal.setRewardedVideoCallbacks(this);
            // Polling starts only after the callbacks are registered; the coroutine belongs to
            // this object and stops if the object is destroyed.
            StartCoroutine(ShowBannerAdWhenReady());
        }
    }
    public void Update()
    {

    }
    /// <summary>
    /// The instance that survives scene loads; Awake replaces it each time scene 0 loads.
    /// </summary>
    static AdManager kept;
    void Awake()
    {
        // Only the latest scene 0 instance is kept across scene loads: the one kept from an earlier
        // visit to scene 0 is destroyed. Instances placed in other scenes are destroyed with their
        // scene.
        if (Application.loadedLevel == 0)
        {
            if (kept != null)
            {
                Destroy(kept.gameObject);
            }
            kept = this;
            // DontDestroyOnLoad applies to the whole GameObject, so every component on it persists
            // along with this one.
            DontDestroyOnLoad(this.transform.gameObject);
        }
    }


    /// <summary>
    /// Checks once per frame until the library reports a banner view loaded, then shows it once; if
    /// no banner ever loads, the loop keeps yielding for as long as this object lives.
    /// </summary>
    IEnumerator ShowBannerAdWhenReady()
    {
        while (!Appodeal.isLoaded(Appodeal.BANNER_VIEW))
        {
            yield return null;
        }
        Appodeal.showBannerView(2, -2, "banner_view");
    }

    /// <summary>
    /// Shows the top banner only when one is reported loaded; otherwise it returns without doing
    /// anything and requests no load.
    /// </summary>
    public void ShowBanner()
    {
        if (Appodeal.isLoaded(Appodeal.BANNER))
            Appodeal.show(Appodeal.BANNER_TOP);
    }
    public void HideBannerView()
    {
        Appodeal.hide(Appodeal.BANNER_VIEW);
    }

    /// <summary>
    /// Shows an interstitial under the "limitinter" placement only if one is loaded; callers get no
    /// signal when nothing is shown.
    /// </summary>
    public void ShowInterstitial()
    {
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
            Appodeal.show(Appodeal.INTERSTITIAL, "limitinter");
    }

    /// <summary>
    /// Each scene branch follows the same order: first dismiss the yes/no prompt, then either play
    /// a loaded video or, when offline or no video is loaded, show the reward popup instead. Scene
    /// 1 looks up "GUI/UI Root (2D)" with GUIManager, scene 0 looks up "UI Root (2D)" with
    /// GUIManager, and any other scene looks up "UI Root (2D)" with InGame. The named object must
    /// exist in the current scene, because GetComponent is called on the Find result directly.
    /// </summary>
    public void ShowRewarded()
    {
        if (Application.loadedLevel == 1)
        {
            GameObject.Find("GUI/UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUpDismissYesNo();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                GameObject.Find("GUI/UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUp();
            }
            else
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }
                else
                {
                    GameObject.Find("GUI/UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUp();
                }
            }
        }
        else if (Application.loadedLevel == 0)
        {
            GameObject.Find("UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUpDismissYesNo();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                GameObject.Find("UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUp();
            }
            else
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }
                else
                {
                    GameObject.Find("UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUp();
                }

            }
        }
        else
        {
            GameObject.Find("UI Root (2D)").GetComponent<InGame>().OnRewardPopUpDismissYesNo();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                GameObject.Find("UI Root (2D)").GetComponent<InGame>().OnRewardPopUp();
            }
            else
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }
                else
                {
                    GameObject.Find("UI Root (2D)").GetComponent<InGame>().OnRewardPopUp();
                    return;
                }
            }
        }

    }
    /// <summary>
    /// Opens the yes/no prompt on the same scene-dependent object that ShowRewarded later
    /// dismisses, so the two calls have to agree on which object and component each scene uses.
    /// </summary>
    public void ShowRewardedYesNo()
    {
        if (Application.loadedLevel == 1)
        {
            GameObject.Find("GUI/UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUpYesNo();
        }
        else if (Application.loadedLevel == 0)
        {
            GameObject.Find("UI Root (2D)").GetComponent<GUIManager>().OnRewardPopUpYesNo();
        }
        else
        {
            GameObject.Find("UI Root (2D)").GetComponent<InGame>().OnRewardPopUpYesNo();
        }
    }

    //banner callbacks
    public void onBannerLoaded(bool precache)
    {
        // Called when banner is loaded
        // precache flag shows if banner is loaded explicitly by Appodeal.cache
        Debug.Log("banner loaded");
    }
    public void onBannerFailedToLoad()
    {
        // Called when banner failed to load
        Debug.Log("banner failed");
    }
    public void onBannerShown()
    {
        // Called when banner is opened
        Debug.Log("banner Shown");

    }
    public void onBannerClicked()
    {

        // Called when banner is clicked
        Debug.Log("banner clicked");

    }

    // Called when Interstitial is loaded
    // precache flag shows if Interstitial is loaded explicitly by Appodeal.cache
    public void onInterstitialLoaded(bool isPrecache)
    {
        Debug.Log("Interstitial loaded");

    }
    // Called when Interstitial failed to load
    public void onInterstitialFailedToLoad()
    {
        Debug.Log("Interstitial failed to load");
    }
    // Called when Interstitial is shown
    public void onInterstitialShown()
    {
        Debug.Log("Interstitial opened");
    }
    // Called when Interstitial is clicked
    public void onInterstitialClicked()
    {
        Debug.Log("Interstitial clicked");
    }
    // Called when Interstitial is closed
    public void onInterstitialClosed()
    {
        Debug.Log("Interstitial closed");
    }

    // Called when Rewarded Video is loaded
    public void onRewardedVideoLoaded()
    {
        Debug.Log("Rewarded Video loaded");
    }
    // Called when Rewarded Video failed to load
    public void onRewardedVideoFailedToLoad()
    {
        Debug.Log("Rewarded Video failed to load");
    }
    // Called when Rewarded Video is presented on screen
    public void onRewardedVideoShown()
    {
        Debug.Log("Rewarded Video opened");
    }
    // Called when Rewarded Video is closed
    // isFinished flag shows if user watch Rewarded Video until end
    public void onRewardedVideoClosed(bool isFinished)
    {
        // isFinished is only logged here; the reward itself is granted in onRewardedVideoFinished.
        Debug.Log("Rewarded Video closed, finished:" + isFinished);
    }
    // Called when Rewarded Video is watched to the end; grants the pending reward
    public void onRewardedVideoFinished(int amount, string name)
    {
        // In scene 1 the reward unlocks a level: the selected level's lock flag is set to 1, and
        // the next level is saved as unlocked. The scene is then reloaded so the level list is
        // rebuilt. No return follows the reload request, so the purchase checks below still run in
        // this same call.
        if (Application.loadedLevel == 1)
        {
            GameObject.FindWithTag("UI Root (2D)").GetComponent<LevelSelection>().levelLockFlag[GameObject.FindWithTag("UI Root (2D)").GetComponent<LevelSelection>().selectedLevel] = 1;
            // The selected button's name must be an integer string for int.Parse to succeed; a
            // button named "4" writes "Level5" = 1.
            int currentlevelToOpen = int.Parse((GameObject.Find("UI Root (2D)").GetComponent<LevelSelection>().CurrentSelectedLevelButton).name) + 1;
            PlayerPrefs.SetInt("Level" + currentlevelToOpen, 1);
            GameObject.FindWithTag("UI Root (2D)").GetComponent<LevelSelection>().gotrue();
            GameObject.FindWithTag("UI Root (2D)").GetComponent<LevelSelection>().CurrentSelectedLevelButton = null;
            Application.LoadLevel(Application.loadedLevel);

        }
        // The five buybutton flags work as a one-hot choice. A branch fires only when exactly one
        // flag is 1 and the other four are 0; with none set or several set, no character is
        // granted and the flags stay as they are. For example, buybutton3 = 1 with the others 0
        // sets "control3" = 1 and "Player" = 3.
        if (PlayerPrefs.GetInt("buybutton1") == 1 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("control1", 1);
            PlayerPrefs.SetInt("Player", 1);

            // All five flags are cleared before the UI refresh, so a later finished video does not
            // grant the same character again.
            PlayerPrefs.SetInt("buybutton1", 0); PlayerPrefs.SetInt("buybutton2", 0); PlayerPrefs.SetInt("buybutton3", 0); PlayerPrefs.SetInt("buybutton4", 0); PlayerPrefs.SetInt("buybutton5", 0);
            // The shop controller sits on "GUI" in scene 0 and on "CameraHUD" in every other
            // scene; the same choice is repeated after every grant below.
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }
        }
        else if (PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 1 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("control2", 1);
            PlayerPrefs.SetInt("Player", 2);
            PlayerPrefs.SetInt("buybutton1", 0); PlayerPrefs.SetInt("buybutton2", 0); PlayerPrefs.SetInt("buybutton3", 0); PlayerPrefs.SetInt("buybutton4", 0); PlayerPrefs.SetInt("buybutton5", 0);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }

        }
        else if (PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 1 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("control3", 1);
            PlayerPrefs.SetInt("Player", 3);
            PlayerPrefs.SetInt("buybutton1", 0); PlayerPrefs.SetInt("buybutton2", 0); PlayerPrefs.SetInt("buybutton3", 0); PlayerPrefs.SetInt("buybutton4", 0); PlayerPrefs.SetInt("buybutton5", 0);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }

        }
        else if (PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 1 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("control4", 1);
            PlayerPrefs.SetInt("Player", 4);
            PlayerPrefs.SetInt("buybutton1", 0); PlayerPrefs.SetInt("buybutton2", 0); PlayerPrefs.SetInt("buybutton3", 0); PlayerPrefs.SetInt("buybutton4", 0); PlayerPrefs.SetInt("buybutton5", 0);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }
        }
        else if (PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 1)
        {
            PlayerPrefs.SetInt("control5", 1);
            PlayerPrefs.SetInt("Player", 5);
            PlayerPrefs.SetInt("buybutton1", 0); PlayerPrefs.SetInt("buybutton2", 0); PlayerPrefs.SetInt("buybutton3", 0); PlayerPrefs.SetInt("buybutton4", 0); PlayerPrefs.SetInt("buybutton5", 0);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }
        }
        // Hearts are granted only when no character flag is still set. A character grant just
        // above clears all five flags, so a heart flag set alongside a single character flag is
        // also paid out in this same callback. The heart count is set to 5 rather than added to.
        if (PlayerPrefs.GetInt("buybuttonBUYHEART") == 1 && PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("Player_hearts", 5);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }
            PlayerPrefs.SetInt("buybuttonBUYHEART", 0);

        }
        // Weather control uses the same guard as hearts and sets "Weather" to 1. Its flag is
        // cleared only after the UI refresh.
        if (PlayerPrefs.GetInt("buybuttonWEATHERCONTROL") == 1 && PlayerPrefs.GetInt("buybutton1") == 0 && PlayerPrefs.GetInt("buybutton2") == 0 && PlayerPrefs.GetInt("buybutton3") == 0 && PlayerPrefs.GetInt("buybutton4") == 0 && PlayerPrefs.GetInt("buybutton5") == 0)
        {
            PlayerPrefs.SetInt("Weather", 1);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }

            PlayerPrefs.SetInt("buybuttonWEATHERCONTROL", 0);
        }
        // Quick repairs are added to the stored count without checking the character flags. For
        // example, a stored 3 becomes 8, and clearing the flag afterwards limits this to one grant
        // per purchase.
        if (PlayerPrefs.GetInt("buybuttonQUICKREPAIR") == 1)
        {
            int QuickRepairCount = PlayerPrefs.GetInt("QuickRepair");
            QuickRepairCount = QuickRepairCount + 5;
            PlayerPrefs.SetInt("QuickRepair", QuickRepairCount);
            if (Application.loadedLevel == 0)
            {
                GameObject.Find("GUI").GetComponent<SoreMenuController>().SetValues();
            }
            else
            {
                GameObject.Find("CameraHUD").GetComponent<SoreMenuController>().SetValues();
            }

            PlayerPrefs.SetInt("buybuttonQUICKREPAIR", 0);
        }

    }

    //permission callbacks
    public void writeExternalStorageResponse(int result)
    {
        // A result of 0 is logged as granted and any other value as refused; nothing else depends
        // on it.
        if (result == 0)
        {
            Debug.Log("WRITE_EXTERNAL_STORAGE permission granted");
        }
        else
        {
            Debug.Log("WRITE_EXTERNAL_STORAGE permission grant refused");
        }
    }

    public void accessCoarseLocationResponse(int result)
    {
        if (result == 0)
        {
            Debug.Log("ACCESS_COARSE_LOCATION permission granted");
        }
        else
        {
            Debug.Log("ACCESS_COARSE_LOCATION permission grant refused");
        }
    }

    void OnReadXTPermissionCallback(bool granted)
    {
        if (granted)
        {
            Debug.Log("WRITE_EXTERNAL_STORAGE and READ_EXTERNAL_STORAGE permission granted");
        }
        else
        {
            Debug.Log("WRITE_EXTERNAL_STORAGE and READ_EXTERNAL_STORAGE permission not granted");
        }
    }

    void OnCoarseLocPermissionCallback(bool granted)
    {
        if (granted)
        {
            Debug.Log("ACCESS_COARSE_LOCATION permission granted");
        }
        else
        {
            Debug.Log("ACCESS_COARSE_LOCATION permission grant refused");
        }
    }

}
