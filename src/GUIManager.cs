/*
 * Runs a main menu. On Start it applies the saved sound and control choices from PlayerPrefs to
 * sprites and hides the settings, store and two ad pop-up panels. Each button handler toggles a
 * preference or opens or closes a panel. While a panel is open, colliders in Buttons are disabled
 * so the menu underneath can't be pressed, and closing handlers re-enable them all.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	public GameObject SettingObject;
	public GameObject StoreObject;
	

	public UISprite SoundSprite;
	public UISprite[] ControlSprites;
	
	public GameObject RateObject;
	
	public GameObject PopUpADS;
    public GameObject PopUpADSYesNo;

    public UIButton[] Buttons;
	
	/// <summary>
	/// Static, so the true value set in Start stays shared across instances and later scene loads.
	/// </summary>
	public static bool FirstTimeRun=false;
	void OnEnable()
	{
		
	}
	void OnDisable()
	{
	}
	
	void Start () {
		FirstTimeRun=true;
		SetData();
		SettingObject.SetActive(false);
		StoreObject.SetActive(false);
		PopUpADS.SetActive(false);
        PopUpADSYesNo.SetActive(false);
        // Invoke finds showad by its name string, so renaming the method silently stops this
        // 3-second delayed call.
        Invoke("showad",3);
	}
	
	void showad()
	{
		Debug.Log("chartboost on game boot "+PlayerPrefs.GetInt("RemoveAds"));
		// GetInt returns 0 for a missing key, so a player who never set RemoveAds takes this
		// branch.
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
        {
			Debug.Log("called");
		}
	}
	
	
	void SetData()
	{
		// A missing SOUND key is written as 1, so a first run shows music_on.
		if(PlayerPrefs.HasKey("SOUND"))
		{
			
		}
		else
		{
			PlayerPrefs.SetInt("SOUND",1);	
		}
		if(PlayerPrefs.GetInt("SOUND")==1)
			SoundSprite.spriteName="music_on";
		else
			SoundSprite.spriteName="music_off";
		
		// An unset Controls reads 0, so tilt is the default. ControlSprites needs at least four
		// entries, and exactly one of entries 2 and 3 is enabled at a time.
		if(PlayerPrefs.GetInt("Controls")==0)
		{
			ControlSprites[0].spriteName="steering_off";
			ControlSprites[1].spriteName="tilt_on";
			
			ControlSprites[2].enabled=false;
			ControlSprites[3].enabled=true;
		}
		else
		{
			ControlSprites[0].spriteName="sterring_on";
			ControlSprites[1].spriteName="tilt_off";
			
			ControlSprites[2].enabled=true;
			ControlSprites[3].enabled=false;
		}
		
		
	}
	void OnSoundPress()
	{
		if(PlayerPrefs.GetInt("SOUND")==1)
		{
			PlayerPrefs.SetInt("SOUND",0);
			SoundSprite.spriteName="music_off";
		}
		else
		{
			PlayerPrefs.SetInt("SOUND",1);
			SoundSprite.spriteName="music_on";
		}
	}
	void OnSteering()
	{
		PlayerPrefs.SetInt("Controls",1);
		ControlSprites[0].spriteName="sterring_on";
		ControlSprites[1].spriteName="tilt_off";
		
		ControlSprites[2].enabled=true;
		ControlSprites[3].enabled=false;
	}
	void OnTilt()
	{
		PlayerPrefs.SetInt("Controls",0);
		ControlSprites[0].spriteName="steering_off";
		ControlSprites[1].spriteName="tilt_on";
		
		ControlSprites[2].enabled=false;
		ControlSprites[3].enabled=true;
	}
	void OnCross()
	{
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].GetComponent<Collider>().enabled = true;
        }
		SettingObject.SetActive(false);
	}
	void OnPlay()
	{
		Application.LoadLevel("levelselection");
	}
	void OnReview()
	{
		for (int i = 0; i < Buttons.Length; i++) 
		{
			Buttons[i].GetComponent<Collider>().enabled=false;
		}
		RateObject.SetActive(true);
	}
	public void OnRateDismiss()
	{
		for (int i = 0; i < Buttons.Length; i++) 
		{
			Buttons[i].GetComponent<Collider>().enabled=true;
		}
		RateObject.SetActive(false);
	}
	void OnLike()
	{
        Application.OpenURL("https://fb.me/ExampleStudioGamePage");
	}
	void OnSettings()
	{
		for (int i = 0; i < Buttons.Length; i++) 
		{
			// The Settings button keeps its collider; OnCross later re-enables every button.
			if(Buttons[i].name!="Settings")
			{
				Buttons[i].GetComponent<Collider>().enabled=false;
			}
		}
		PlayerPrefs.SetInt("ShowTute", 1);
        SettingObject.SetActive(true);
	}
	void OnStore()
	{
		for (int i = 0; i < Buttons.Length; i++) 
		{
			if(Buttons[i].name!="StoreButton")
			{
				Buttons[i].GetComponent<Collider>().enabled=false;
			}
		}
		StoreObject.SetActive(true);
	}
	void OnStoreCancle()
	{
		for (int i = 0; i < Buttons.Length; i++) 
		{
			Buttons[i].GetComponent<Collider>().enabled=true;
		}
		StoreObject.SetActive(false);
	}
	public void OnRewardPopUp()
	{
        // Closing the store first restores all colliders before the pop-up shows.
        OnStoreCancle();
		PopUpADS.SetActive(true);
	}
    public void OnRewardPopUpYesNo()
    {
        OnStoreCancle();
        PopUpADSYesNo.SetActive(true);
    }
	public void OnRewardPopUpDismiss()
	{
		// On any scene index other than 1, dismissing returns to the store, and OnStore disables
		// the other buttons again.
		if(Application.loadedLevel!=1)
		{
			OnStore();
			PopUpADS.SetActive(false);
		}
		else
		{
			PopUpADS.SetActive(false);
		}
	}
    public void OnRewardPopUpDismissYesNo()
    {
        if (Application.loadedLevel != 1)
        {
            OnStore();
            PopUpADSYesNo.SetActive(false);
        }
        else
        {
            PopUpADSYesNo.SetActive(false);
        }
    }
}
