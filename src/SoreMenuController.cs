/*
 * Store menu that keeps ownership and selection in PlayerPrefs and mirrors them into the
 * ButtonsTitle labels. OnEnable calls SetValues each time the menu appears; SetValues seeds
 * missing keys with defaults and rewrites the labels from the stored values. Each Buy handler
 * records which button was pressed last by setting its own buybutton flag and clearing others. It
 * then either acts at once on an item already owned or asks the object named "ADS" for its
 * rewarded yes/no prompt. The control handlers call SetValues at the end so the labels match the
 * new selection.
 */
using UnityEngine;


public class SoreMenuController : MonoBehaviour
{
	/// <summary>
	/// Indices 0 to 4 are the five control buttons, 5 and 7 the hearts labels, and 6 and 8 the
	/// weather labels; SetValues indexes up to 8, so at least nine labels are needed.
	/// </summary>
	public UILabel[] ButtonsTitle;
	public GameObject labelForRestorePurchases;
	public GameObject buyHearts5;
	public GameObject weatherControl;

	private bool OneTimeRestore = false;

	private void Awake()
	{
		int QuickRepairCount = PlayerPrefs.GetInt ("QuickRepair");
	}

	/// <summary>
	/// Clears the last-pressed flags for hearts, weather and the five controls so none carries over
	/// into a new run.
	/// </summary>
	private void Start () {
		PlayerPrefs.SetInt ("buybuttonBUYHEART", 0);
		PlayerPrefs.SetInt ("buybuttonWEATHERCONTROL", 0);
		
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
	}
	/// <summary>
	/// Seeds every missing key with its default and sets labels only for items owned; labels of
	/// unowned items keep whatever text they already had.
	/// </summary>
	public void SetValues()
	{
		if (PlayerPrefs.HasKey ("Player_hearts")) {
			// Hearts count as bought only at exactly 5; a first run stores 3, so the hearts labels
			// stay unchanged until then.
			if(PlayerPrefs.GetInt ("Player_hearts")==5)
			{
				ButtonsTitle[7].text = "Purchased";
				ButtonsTitle[5].text = string.Empty;
			}
		}else{
			PlayerPrefs.SetInt ("Player_hearts",3);
		}
		if (PlayerPrefs.HasKey ("QuickRepair")) {
				
		}else{
			// QuickRepair starts at 5 on a first run; an existing count is left as is.
			PlayerPrefs.SetInt ("QuickRepair",5);
		}
		if (PlayerPrefs.HasKey ("Weather"))
		{
			if(PlayerPrefs.GetInt("Weather")==1)
			{
				ButtonsTitle[8].text = "Purchased";
				ButtonsTitle[6].text = string.Empty;
			}
		}
		else
		{
			PlayerPrefs.SetInt("Weather",0);
		}
		if (PlayerPrefs.HasKey ("Player")) {
		}else{
			// Player 0 means no control scheme is selected, so no label reads Selected until one
			// of 1 to 5 is stored.
			PlayerPrefs.SetInt ("Player",0);
		}
		// Each controlN block follows one rule: a missing key is seeded to 0 and leaves label N-1
		// untouched, while an owned one reads Selected only when Player equals N. For example,
		// Player 3 with control1 and control3 owned gives label 0 "Select" and label 2 "Selected".
		if (PlayerPrefs.HasKey ("control1")) {
			if(PlayerPrefs.GetInt("control1")==1)
			{
				if(PlayerPrefs.GetInt ("Player")==1)
				{
					ButtonsTitle[0].text = "Selected";
				}
				else
				{
					ButtonsTitle[0].text = "Select";
				}
			}
		}
		else
		{
			PlayerPrefs.SetInt("control1",0);
		}

		if (PlayerPrefs.HasKey ("control2")) {
			if(PlayerPrefs.GetInt("control2")==1)
			{
				if(PlayerPrefs.GetInt ("Player")==2)
				{
					ButtonsTitle[1].text = "Selected";
				}
				else
				{
					ButtonsTitle[1].text = "Select";
				}
			}
		}
		else
		{
			PlayerPrefs.SetInt("control2",0);
		}

		if (PlayerPrefs.HasKey ("control3")) {
			
			if(PlayerPrefs.GetInt("control3")==1)
			{
				if(PlayerPrefs.GetInt ("Player")==3)
				{
					ButtonsTitle[2].text = "Selected";
				}
				else
				{
					ButtonsTitle[2].text = "Select";
				}
			}
		}else{
			
			PlayerPrefs.SetInt("control3",0);
		}
		
		if (PlayerPrefs.HasKey ("control4")) {
			
			if(PlayerPrefs.GetInt("control4")==1)
			{
				if(PlayerPrefs.GetInt ("Player")==4)
				{
					ButtonsTitle[3].text = "Selected";
				}
				else
				{
					ButtonsTitle[3].text = "Select";
				}
			}
		}else{
			
			PlayerPrefs.SetInt("control4",0);
		}
		
		if (PlayerPrefs.HasKey ("control5")) {
			if(PlayerPrefs.GetInt("control5")==1)
			{
				if(PlayerPrefs.GetInt ("Player")==5)
				{
					ButtonsTitle[4].text = "Selected";
				}
				else
				{
					ButtonsTitle[4].text = "Select";
				}
			}
		}else{
			
			PlayerPrefs.SetInt("control5",0);
		}
		
		
		

	}
	/// <summary>
	/// Marks hearts as last pressed and clears the five control flags, leaving the weather flag as
	/// is; the prompt opens only while the heart count isn't 5.
	/// </summary>
	private void BuyHearts ()
	{
		PlayerPrefs.SetInt ("buybuttonBUYHEART", 1);
		
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
		if (PlayerPrefs.GetInt("Player_hearts") == 5)
		{
		}
		else{
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
		}
	}
	/// <summary>
	/// Same pattern as BuyHearts, with ownership meaning Weather equals 1; the hearts flag is left
	/// as is.
	/// </summary>
	private void BuyWeatherControl ()
	{
		PlayerPrefs.SetInt ("buybuttonWEATHERCONTROL", 1);
		
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
		if (PlayerPrefs.GetInt("Weather") == 1)
		{
		}
		else{
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
		}
	}
	/// <summary>
	/// Sets its flag without clearing any other and always opens the prompt, since QuickRepair is a
	/// count rather than a one-time purchase.
	/// </summary>
	private void BuyQuickRepair ()
	{
		PlayerPrefs.SetInt ("buybuttonQUICKREPAIR", 1);
		GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
	}
	private void BuyRemoveAds ()
	{
	}
	/// <summary>
	/// An owned scheme becomes the stored Player at once, otherwise the prompt opens and Player
	/// stays unchanged. SetValues then rewrites all labels, turning the previously selected one
	/// back to "Select".
	/// </summary>
	private void BuyControls1 ()
	{
		PlayerPrefs.SetInt ("buybutton1", 1);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
		
		if (PlayerPrefs.GetInt ("control1") == 1) {
			ButtonsTitle [0].text = "Selected";
			PlayerPrefs.SetInt ("Player", 1);
		} else {
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
			
		}
		SetValues ();
	}
	
	/// <summary>
	/// Same as BuyControls1 for scheme 2, label 1 and Player 2.
	/// </summary>
	private void BuyControls2 ()
	{	
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 1);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
		
		if (PlayerPrefs.GetInt ("control2") == 1) {
			ButtonsTitle [1].text = "Selected";
			PlayerPrefs.SetInt ("Player", 2);
		} else {
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
			
		}
		
		SetValues ();
	}
	
	/// <summary>
	/// Same as BuyControls1 for scheme 3, label 2 and Player 3.
	/// </summary>
	private void BuyControls3 ()
	{
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 1);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 0);
		
		if (PlayerPrefs.GetInt ("control3") == 1) {
			ButtonsTitle [2].text = "Selected";
			PlayerPrefs.SetInt ("Player", 3);
		} else {
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
			
		}
		SetValues ();
	}
	
	/// <summary>
	/// Same as BuyControls1 for scheme 4, label 3 and Player 4.
	/// </summary>
	private void BuyControls4 ()
	{
		
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 1);
		PlayerPrefs.SetInt ("buybutton5", 0);
		
		if (PlayerPrefs.GetInt ("control4") == 1) {
			ButtonsTitle [3].text = "Selected";
			PlayerPrefs.SetInt ("Player", 4);
		} else {
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
			
		}
		SetValues ();
		
	}
	
	/// <summary>
	/// Same as BuyControls1 for scheme 5, label 4 and Player 5.
	/// </summary>
	private void BuyControls5 ()
	{
		
		PlayerPrefs.SetInt ("buybutton1", 0);
		PlayerPrefs.SetInt ("buybutton2", 0);
		PlayerPrefs.SetInt ("buybutton3", 0);
		PlayerPrefs.SetInt ("buybutton4", 0);
		PlayerPrefs.SetInt ("buybutton5", 1);
		if (PlayerPrefs.GetInt ("control5") == 1) {
			ButtonsTitle [4].text = "Selected";
			PlayerPrefs.SetInt ("Player", 5);
		} else {
			GameObject.Find ("ADS").GetComponent<AdManager> ().ShowRewardedYesNo ();
		}
		SetValues ();
	}
	
	private void Restore ()
	{
	}
	
	/// <summary>
	/// Runs on every activation, so changes stored while the menu was hidden appear when it
	/// reopens.
	/// </summary>
	void OnEnable ()
	{
		SetValues ();
	}
	
	void OnDisable ()
	{
	}
}
