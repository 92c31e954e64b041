/*
 * Runs the in-level HUD for a driving level: camera views, timer, life icons, pause, quick repair,
 * weather, touch pedals and the end-of-level and reward screens. Awake resets the score timer and
 * turns rain on for a fixed set of levels. Start applies the pedal skin, hides panels, caches the
 * camera and sets the starting view and life icons. Each frame, Update steps the camera on A,
 * redraws the timer, reacts to the static RunOnce flag by refreshing life icons, and shows the
 * completion screen when LoadNextLevel.isLevelFinished is set. At zero lives a five-second
 * countdown reloads the level unless QuickRepair stops it first.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most handlers here have no caller in this class and are reached from the UI. The static fields
/// CameraView, RunOnce, Controls and EnableControls are shared with other scripts and keep their
/// values when the level reloads.
/// </summary>
public class InGame : MonoBehaviour {

	/// <summary>
	/// Panels indexed 0 to 5. Start hides 0, 1 and 3; PauseAction shows 0; the finish path and
	/// OnRewardPopUp paths use 2 to 5, so the array needs at least six entries.
	/// </summary>
	public GameObject[] Screens;
	public UILabel Timer;
	public LevelCompleteManager Levelcomplete;
	/// <summary>
	/// Life icons, indexed directly up to 4 in Update and Start, so at least five entries are
	/// needed for those branches.
	/// </summary>
	public GameObject[] lifes;
	/// <summary>
	/// Set by QuickRepair, and possibly by other scripts, to request one life-icon refresh; Update
	/// clears it before redrawing, so each set causes exactly one refresh.
	/// </summary>
	public static bool RunOnce=false;
	/// <summary>
	/// Selected view: 0 orbit with TouchLogic, 1 follow, 2 high follow. CameraAction briefly uses 3
	/// before wrapping to 0. Being static, the choice carries over when HideQuickRepair reloads the
	/// level.
	/// </summary>
	public static int CameraView;
	/// <summary>
	/// FollowObject on the "Camera" object, cached in Start before SetcameraAngle runs; both camera
	/// methods write distance and height through it.
	/// </summary>
	FollowObject carfollow;
	public GameObject LifeParticle;
	public GameObject QuickRepairObject;
	public GameObject WeatherButton;
	public GameObject RainObject;
	/// <summary>
	/// Mirrors whether RainObject is active. Awake sets it per level and OnWeather flips both
	/// together.
	/// </summary>
	bool rainInScene;

	public UILabel DeathTimer;
	public UILabel QuickRepairLabel;
	/// <summary>
	/// Root of the on-screen driving controls, found by name in Start. Pausing, the quick-repair
	/// panel and level completion hide it; OnCross and QuickRepair show it again.
	/// </summary>
	public static GameObject Controls=null;
	/// <summary>
	/// Incremented each time the quick-repair countdown runs out; static, so it survives the reload
	/// that follows.
	/// </summary>
	static int Count;

	public static bool InGameRepir = false;
	public GameObject RateObject;

	public UIButton[] Buttons;

	/// <summary>
	/// Set in Start, so it refers to the most recently started InGame.
	/// </summary>
	public static InGame instance;




	public UISprite Accelarator;
	public UISprite ReversePadel;
	public UISprite brakePadal;
	/// <summary>
	/// Pedal skins loaded from Resources in Start. Start reads indices 0 to 4 by the "Player"
	/// setting, so each folder needs that many textures for settings up to 5.
	/// </summary>
	Texture2D [] AccelaratorTextures;
	Texture2D[] ReversePadelTextures;
	Texture2D[] brakePadalTextures;
	/// <summary>
	/// Their colliders are disabled while paused or on the quick-repair panel so pause cannot be
	/// pressed again, and re-enabled by OnCross and QuickRepair.
	/// </summary>
	public GameObject[] PauseButton;

	/// <summary>
	/// True from a quick repair until Repair runs 0.5 seconds later.
	/// </summary>
	public static bool EnableControls=false;


	/// <summary>
	/// Applies the view in CameraView using per-level distance and height. The level number is
	/// Application.loadedLevel - 1, and any level not listed uses the default case. The tables must
	/// stay identical to the ones in CameraAction, or pressing A will change the framing on the
	/// same view.
	/// </summary>
	void SetcameraAngle()
	{
		if(CameraView==1){
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = true;
			// The key is the scene index minus one. For example, loadedLevel 5 gives case 4, so
			// distance 10 and height 5.
			switch (Application.loadedLevel-1) {
			case 1:
				carfollow.distance=9;
				carfollow.height=4;
				break;
			case 2:
				carfollow.distance=9;
				carfollow.height=4;
				break;
			case 3:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 4:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 5:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 6:
				carfollow.distance=12;
				carfollow.height=7;
				break;
			case 7:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 8:
				carfollow.distance=10;
				carfollow.height=8;
				break;
			case 9:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 10:
				carfollow.distance=10;
				carfollow.height=5;
				break;
		
			case 11:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 12:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 13:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 14:
				carfollow.distance=15;
				carfollow.height=7;
				break;
		
			case 15:
				carfollow.distance=10;
				carfollow.height=3;
				break;
			case 16:
				carfollow.distance=15;
				carfollow.height=5;
				break;
			case 17:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 18:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			case 19:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			case 20:
				carfollow.distance=10;
				carfollow.height=4;
				break;
				
			case 21:
				carfollow.distance=13;
				carfollow.height=10;
				break;
			case 22:
				carfollow.distance=15;
				carfollow.height=7;
				break;
		
			case 23:
				carfollow.distance=25;
				carfollow.height=  8;
				break;
			case 24:
				carfollow.distance=25;
				carfollow.height=8;
				break;
			case 25:
				carfollow.distance=20;
				carfollow.height=7;
				break;
		
			case 26:
				carfollow.distance=8;
				carfollow.height=3;
				break;
			case 27:
				carfollow.distance=20;
				carfollow.height=5;
				break;
			case 28:
				carfollow.distance=30;
				carfollow.height=4;
				break;
				case 29:
				carfollow.distance=10;
				carfollow.height=4;
				break;

			case 30:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 31:
				carfollow.distance=25;
				carfollow.height=8;
				break;
			case 32:
				carfollow.distance=40;
				carfollow.height=20;
				break;
	

			case 33:
				carfollow.distance=15;
				carfollow.height=5;
				break;

			default:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			}
		}
		else if(CameraView == 2){
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = true;
			
			// In this view distance stays 10 for every case and only the height changes, from 20
			// up to 100 at case 32.
			switch (Application.loadedLevel-1) {
			case 1:
				carfollow.distance=10;
				carfollow.height=20;
				break;
			case 2:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 3:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 4:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 5:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 6:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 7:
				carfollow.distance=10;
				carfollow.height=35;
				break;
			case 8:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 9:
				carfollow.distance=10;
				carfollow.height=25;
				break;
			case 10:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 11:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 12:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 13:
				carfollow.distance=10;
				carfollow.height=25;
				break;
			case 14:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 15:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 16:
				carfollow.distance=10;
				carfollow.height=50;
				break;
			case 17:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 18:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 19:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 20:
				carfollow.distance=10;
				carfollow.height=30;
				break;
				
			case 21:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 22:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 23:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 24:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 25:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 26:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 27:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 28:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 29:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			
			case 30:
				carfollow.distance=10;
				carfollow.height=35;
				break;
			case 31:
				carfollow.distance=10;
				carfollow.height=80;
				break;
			case 32:
				carfollow.distance=10;
				carfollow.height=100;
				break;
		
			case 33:
				carfollow.distance=10;
				carfollow.height=50;
				break;
			default:
				carfollow.distance=10;
				carfollow.height=20;
				break;
			}
		}
		else if(CameraView==0){
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = true;
			// Keeps CameraView at 0. Any value other than 0, 1 or 2 matches no branch and leaves
			// the camera components unchanged.
			CameraView=0;
		}
	}

	/// <summary>
	/// Awake runs before Start, so rain is decided before the weather button is considered.
	/// </summary>
	void Awake()
	{
		// Reset so the timer starts from zero on every load, including the reload after the
		// countdown.
		ScoreCounter.resetTime ();
		RainObject= GameObject.Find ("Weather");
		// Rain is on for level indices 10, 12, 15, 21 and 24 to 28, the index again being
		// loadedLevel minus one. Other levels start dry, and OnWeather can change either state
		// later.
		if (Application.loadedLevel - 1 == 10 || Application.loadedLevel - 1 == 15 || Application.loadedLevel - 1 == 12 ||
		    Application.loadedLevel - 1 == 21 || Application.loadedLevel - 1 == 24 ||
		    Application.loadedLevel - 1 == 25 || Application.loadedLevel - 1 == 26 || Application.loadedLevel - 1 == 27 ||
		    Application.loadedLevel - 1 == 28) {
			rainInScene=true;
			RainObject.SetActive(true);
		}else{
			rainInScene=false;
			RainObject.SetActive(false);
		}
	}
	void Start()
	{
		instance=this;
		Debug.Log ("................................"+Application.loadedLevel);

		// Each folder holds one texture per skin. Start only uses each texture's name as an NGUI
		// sprite name, so the atlas needs sprites with matching names.
		AccelaratorTextures = Resources.LoadAll ("peddles/Up/", typeof(Texture2D)).Cast<Texture2D> ().ToArray ();
		
		ReversePadelTextures = Resources.LoadAll ("peddles/Down/", typeof(Texture2D)).Cast<Texture2D> ().ToArray ();
		
		brakePadalTextures = Resources.LoadAll ("peddles/pause/", typeof(Texture2D)).Cast<Texture2D> ().ToArray ();

		// Settings 1 to 5 pick skin index setting minus one, so 3 uses index 2. Each also moves
		// the accelerator and brake parents to y -25 and -110.5 while keeping x. 0 and any other
		// value keep the scene's layout and sprites.
		switch (PlayerPrefs.GetInt ("Player")) {
		case 0:
	
			break;
		case 1:
			Accelarator.transform.parent.transform.localPosition=new Vector3(Accelarator.transform.parent.transform.localPosition.x,-25,1);
			brakePadal.transform.parent.transform.localPosition=new Vector3(brakePadal.transform.parent.transform.localPosition.x,-110.5f,1);
			Accelarator.spriteName=AccelaratorTextures[0].name;
			ReversePadel.spriteName=ReversePadelTextures[0].name;
			brakePadal.spriteName=brakePadalTextures[0].name;
			break;
		case 2:
			Accelarator.transform.parent.transform.localPosition=new Vector3(Accelarator.transform.parent.transform.localPosition.x,-25,1);
			brakePadal.transform.parent.transform.localPosition=new Vector3(brakePadal.transform.parent.transform.localPosition.x,-110.5f,1);
			Accelarator.spriteName=AccelaratorTextures[1].name;
			ReversePadel.spriteName=ReversePadelTextures[1].name;
			brakePadal.spriteName=brakePadalTextures[1].name;
			break;
		case 3:
			Accelarator.transform.parent.transform.localPosition=new Vector3(Accelarator.transform.parent.transform.localPosition.x,-25,1);
			brakePadal.transform.parent.transform.localPosition=new Vector3(brakePadal.transform.parent.transform.localPosition.x,-110.5f,1);
			Accelarator.spriteName=AccelaratorTextures[2].name;
			ReversePadel.spriteName=ReversePadelTextures[2].name;
			brakePadal.spriteName=brakePadalTextures[2].name;
			break;
		case 4:
			Accelarator.transform.parent.transform.localPosition=new Vector3(Accelarator.transform.parent.transform.localPosition.x,-25,1);
			brakePadal.transform.parent.transform.localPosition=new Vector3(brakePadal.transform.parent.transform.localPosition.x,-110.5f,1);
			Accelarator.spriteName=AccelaratorTextures[3].name;
			ReversePadel.spriteName=ReversePadelTextures[3].name;
			brakePadal.spriteName=brakePadalTextures[3].name;
			break;
		case 5:
			Accelarator.transform.parent.transform.localPosition=new Vector3(Accelarator.transform.parent.transform.localPosition.x,-25,1);
			brakePadal.transform.parent.transform.localPosition=new Vector3(brakePadal.transform.parent.transform.localPosition.x,-110.5f,1);
			Accelarator.spriteName=AccelaratorTextures[4].name;
			ReversePadel.spriteName=ReversePadelTextures[4].name;
			brakePadal.spriteName=brakePadalTextures[4].name;
			break;
		default:
			break;
		} 
		// Pause, Screens[1], the completion screen and the quick-repair panel start hidden on
		// every load.
		Screens[0].SetActive(false);
		Screens[1].SetActive(false);
		Screens[3].SetActive(false);
		QuickRepairObject.SetActive (false);
		// The button is only activated here; for any other value it keeps its scene state.
		if (PlayerPrefs.GetInt("Weather") == 1) {
			WeatherButton.SetActive(true);
		}
		// With tilt control, 0 by default, the on-screen wheel is disabled.
		if (PlayerPrefs.GetInt("Controls",0) == 0) {
			GameObject.Find ("Steering").SetActive (false);
		}
		// Controls and carfollow must be found before SetcameraAngle, which writes through
		// carfollow.
		Controls=GameObject.Find("Controls");
		carfollow=GameObject.Find("Camera").GetComponent<FollowObject>();
		SetcameraAngle ();
		// Five or more lives show every icon and exactly three hide icons 3 and 4. Other counts
		// leave the icons as the scene has them until a RunOnce refresh.
		if (HealthScript.Lifes >= 5) {
			for (int i=0; i<lifes.Length; i++) {
				lifes [i].SetActive (true);
			}
		} else if (HealthScript.Lifes == 3) {
			for (int i=0; i<lifes.Length; i++) {
				if (i == 3 || i == 4) {
					lifes [i].SetActive (false);
				} else {
					lifes [i].SetActive (true);
				}
			}
		}
	}
	/// <summary>
	/// Flips rain on or off and keeps rainInScene in step with the object.
	/// </summary>
	void OnWeather()
	{
		if (!rainInScene) {
			rainInScene = true;
			RainObject.SetActive (true);
		} else {
			rainInScene = false;
			RainObject.SetActive (false);
		}
	}
	void Update()
	{
		// GetKeyDown is true only in the frame A goes down, so each press steps the view once.
		if (Input.GetKeyDown (KeyCode.A)) {
			CameraAction ();
		}

		// The time is built as the string "minutes.seconds", parsed as a float and shown with a dot
		// whatever the device's locale. Seconds below 10 get a "0" inserted so that 1:05 becomes
		// 1.05 rather than 1.5. Minutes below 10 get a leading "0". For example, 0:07 gives 0.07 and
		// displays "00.07".
		if (ScoreCounter.seconds < 10 && ScoreCounter.minutes == 0) {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "0{0}", float.Parse (ScoreCounter.minutes + ".0" + ScoreCounter.seconds, CultureInfo.InvariantCulture));
		} else if (ScoreCounter.seconds % 10 == 0 && ScoreCounter.minutes < 10) {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "0{0:0.0}0", float.Parse (ScoreCounter.minutes + "." + ScoreCounter.seconds, CultureInfo.InvariantCulture));
		} else if (ScoreCounter.seconds % 10 == 0) {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "{0:0.0}0", float.Parse (ScoreCounter.minutes + "." + ScoreCounter.seconds, CultureInfo.InvariantCulture));
		} else if (ScoreCounter.minutes < 10 && ScoreCounter.seconds < 10) {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "0{0}", float.Parse (ScoreCounter.minutes + ".0" + ScoreCounter.seconds, CultureInfo.InvariantCulture));
		} else if (ScoreCounter.minutes < 10) {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "0{0}", float.Parse (ScoreCounter.minutes + "." + ScoreCounter.seconds, CultureInfo.InvariantCulture));
		} else {
			Timer.text = string.Format (CultureInfo.InvariantCulture, "{0}", float.Parse (ScoreCounter.minutes + "." + ScoreCounter.seconds.ToString("00"), CultureInfo.InvariantCulture));
		}

		// For 4, 3 or 2 lives, the icon at that index plays LifeParticle and is hidden, along with
		// every icon above it. For example, 2 lives gives the particle at icon 2, hides 2 to 4 and
		// shows 0 and 1. At 1 life the particle plays at icon 1. At 0 it plays at icon 0, hides
		// all of them and opens the quick-repair panel.
		if (RunOnce) {
				RunOnce=false;
			if (HealthScript.Lifes >= 5) {
				for (int i=0; i<lifes.Length; i++) {
					lifes [i].SetActive (true);
				}
			} else if (HealthScript.Lifes == 4) {

				for (int i=0; i<lifes.Length; i++) {
						if (i == 4) {
							Instantiate (LifeParticle , lifes [i].transform.position, transform.rotation);
							lifes [i].SetActive (false);
						} else {
							lifes [i].SetActive (true);
						}
				} 
			} else if (HealthScript.Lifes == 3) {
				for (int i=0; i<lifes.Length; i++) {

						if (i == 3) {
							Instantiate (LifeParticle , lifes [i].transform.position, transform.rotation);
							lifes [i].SetActive (false);
						} else if (i == 4) {
							lifes [i].SetActive (false);
						} else {
							lifes [i].SetActive (true);
						}
				}
			} else if (HealthScript.Lifes == 2) {
				for (int i=0; i<lifes.Length; i++) {
					
						if (i == 2) {
							Instantiate (LifeParticle , lifes [i].transform.position, transform.rotation);
							lifes [i].SetActive (false);
						} else if (i == 3 || i == 4) {
							lifes [i].SetActive (false);
						} else {
							lifes [i].SetActive (true);
						}
				}
			} else if (HealthScript.Lifes == 1) {
					Instantiate (LifeParticle, lifes [1].transform.position, lifes [1].transform.rotation);
				for (int i=0; i<lifes.Length; i++) {
					if (i == 2  || i == 3 || i == 4 || i==1) {
						lifes [i].SetActive (false);
					} else {
						lifes [i].SetActive (true);
					}
				}
			} else if (HealthScript.Lifes == 0) {
					Instantiate (LifeParticle, lifes [0].transform.position, lifes [0].transform.rotation);
				for (int i=0; i<lifes.Length; i++) {
					lifes [i].SetActive (false);
				}
				ShowQuickRepair ();
			}
		}
		// The flag is cleared as soon as it is seen, so the completion steps run once per finish.
		// Controls are hidden, the completion time is recorded, and Screens[3] replaces
		// Screens[2].
		if (LoadNextLevel.isLevelFinished==true) {
				Controls.SetActive(false);
				LoadNextLevel.isLevelFinished = false;
				Levelcomplete.CompletionTime (); 
				Screens [3].SetActive (true);
				Screens [2].SetActive (false);
		}
	}
	/// <summary>
	/// Freezes the player's Rigidbody, blocks pause and hides the controls while the panel shows
	/// the stored repair count. The coroutine is started by name because Unity's
	/// StopCoroutine(string), used in QuickRepair, only stops coroutines that were started with a
	/// string.
	/// </summary>
	public void ShowQuickRepair()
	{
		
		GameObject.Find("Player").transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		foreach (var i in PauseButton) {
			i.GetComponent<Collider>().enabled=false; 
		}
		Controls.SetActive (false);
		QuickRepairObject.SetActive (true);
		QuickRepairLabel.text = "x " + PlayerPrefs.GetInt ("QuickRepair");
		StartCoroutine ("HideQuickRepair");
	}
	/// <summary>
	/// Counts the label down from 5 to 1, one second per step, then hides the panel and reloads the
	/// current scene. WaitForSeconds uses scaled time, so with Time.timeScale at 0 the countdown
	/// does not advance.
	/// </summary>
	IEnumerator HideQuickRepair()
	{
			DeathTimer.text="5";
			yield return new WaitForSeconds(1);
			DeathTimer.text="4";
			yield return new WaitForSeconds(1);
			DeathTimer.text="3";
			yield return new WaitForSeconds(1);
			DeathTimer.text="2";
			yield return new WaitForSeconds(1);
			DeathTimer.text="1";
			yield return new WaitForSeconds(1);
			DeathTimer.text=string.Empty;
			QuickRepairObject.SetActive (false);
		Count = Count + 1;
		Application.LoadLevel(Application.loadedLevel);
		StopCoroutine ("HideQuickRepair");
	}
	/// <summary>
	/// Called through Invoke 0.5 seconds after a successful QuickRepair.
	/// </summary>
	void Repair()
	{
		EnableControls = false;
	}

	/// <summary>
	/// Does nothing when the stored count is 0 or missing, and the countdown then goes on to reload
	/// the level. Otherwise it stops the countdown, undoes ShowQuickRepair's freeze and UI
	/// blocking, and saves the count minus one, so 2 becomes 1. It also restarts the timer at 0:00
	/// and sets RunOnce so the next Update redraws the life icons.
	/// </summary>
	public void QuickRepair()
	{
		int QuickRepairCount = PlayerPrefs.GetInt ("QuickRepair");
		if (QuickRepairCount > 0) {
			StopCoroutine("HideQuickRepair");
			foreach (var i in PauseButton) {
				i.GetComponent<Collider>().enabled=true; 
			}
			
			GameObject.Find("Player").transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			QuickRepairCount--;
			PlayerPrefs.SetInt ("QuickRepair", QuickRepairCount);
			Controls.SetActive (true);
			RunOnce = true;
			QuickRepairObject.SetActive (false);
			ScoreCounter.resetTime ();
			ScoreCounter.seconds = 0;
			ScoreCounter.minutes = 0;
			EnableControls = true;
			Debug.Log("jkdshckjsncjklsqnnsqnswqn");
			// Level indices 24 to 28 signal the repair through HealthScript.QuickRepairCar and
			// leave Lifes unchanged. Elsewhere, a "Player_hearts" value above 3 restores 5 lives
			// and any other value restores 3.
			if(Application.loadedLevel - 1 == 24 || Application.loadedLevel - 1 == 25 || Application.loadedLevel - 1 == 26 || Application.loadedLevel - 1 == 27
			   || Application.loadedLevel - 1 == 28 ){
				Debug.Log("jkdshckjsncjklsqnnsqnswqn");
				HealthScript.QuickRepairCar= true;
				}else if(PlayerPrefs.GetInt("Player_hearts") >3){
					HealthScript.Lifes = 5;
				}else{
					HealthScript.Lifes = 3;
				}
			Invoke("Repair",0.5f);
		}
	}

	/// <summary>
	/// Steps CameraView through 1, 2 and 3 on each call. The value 3 switches to orbit and wraps
	/// CameraView to 0, so the cycle is follow, high follow, orbit.
	/// </summary>
	void CameraAction()
	{
		// Starting from 2, the step gives 3, which enables orbit and stores 0, so the next press
		// returns to 1.
		CameraView=CameraView+1;
		
		if(CameraView==1){
			switch (Application.loadedLevel-1) {
			case 1:
				carfollow.distance=9;
				carfollow.height=4;
				break;
			case 2:
				carfollow.distance=9;
				carfollow.height=4;
				break;
			case 3:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 4:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 5:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 6:
				carfollow.distance=12;
				carfollow.height=7;
				break;
			case 7:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 8:
				carfollow.distance=10;
				carfollow.height=8;
				break;
			case 9:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 10:
				carfollow.distance=10;
				carfollow.height=5;
				break;
				
			case 11:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 12:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 13:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 14:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			
			case 15:
				carfollow.distance=10;
				carfollow.height=3;
				break;
			case 16:
				carfollow.distance=15;
				carfollow.height=5;
				break;
			case 17:
				carfollow.distance=10;
				carfollow.height=5;
				break;
			case 18:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			case 19:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			case 20:
				carfollow.distance=10;
				carfollow.height=4;
				break;
				
			case 21:
				carfollow.distance=13;
				carfollow.height=10;
				break;
			case 22:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			
			case 23:
				carfollow.distance=25;
				carfollow.height=  8;
				break;
			case 24:
				carfollow.distance=25;
				carfollow.height=8;
				break;
			case 25:
				carfollow.distance=20;
				carfollow.height=7;
				break;
			
			case 26:
				carfollow.distance=8;
				carfollow.height=3;
				break;
			case 27:
				carfollow.distance=20;
				carfollow.height=5;
				break;
			case 28:
				carfollow.distance=30;
				carfollow.height=4;
				break;
			case 29:
				carfollow.distance=10;
				carfollow.height=4;
				break;
				
			case 30:
				carfollow.distance=15;
				carfollow.height=7;
				break;
			case 31:
				carfollow.distance=25;
				carfollow.height=8;
				break;
			case 32:
				carfollow.distance=40;
				carfollow.height=20;
				break;
			
			
			case 33:
				carfollow.distance=15;
				carfollow.height=5;
				break;
			
			default:
				carfollow.distance=10;
				carfollow.height=4;
				break;
			}
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = true;
			
		}
		else if(CameraView == 2){
			
			switch (Application.loadedLevel-1) {
			case 1:
				carfollow.distance=10;
				carfollow.height=20;
				break;
			case 2:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 3:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 4:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 5:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 6:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 7:
				carfollow.distance=10;
				carfollow.height=35;
				break;
			case 8:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 9:
				carfollow.distance=10;
				carfollow.height=25;
				break;
			case 10:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 11:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 12:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 13:
				carfollow.distance=10;
				carfollow.height=25;
				break;
			case 14:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 15:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 16:
				carfollow.distance=10;
				carfollow.height=50;
				break;
			case 17:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 18:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 19:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 20:
				carfollow.distance=10;
				carfollow.height=30;
				break;
				
			case 21:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 22:
				carfollow.distance=10;
				carfollow.height=40;
				break;
			case 23:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 24:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 25:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 26:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			case 27:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 28:
				carfollow.distance=10;
				carfollow.height=70;
				break;
			case 29:
				carfollow.distance=10;
				carfollow.height=30;
				break;
			
			case 30:
				carfollow.distance=10;
				carfollow.height=35;
				break;
			case 31:
				carfollow.distance=10;
				carfollow.height=80;
				break;
			case 32:
				carfollow.distance=10;
				carfollow.height=100;
				break;
			
			case 33:
				carfollow.distance=10;
				carfollow.height=50;
				break;
			default:
				carfollow.distance=10;
				carfollow.height=20;
				break;
			}	
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = true;
			
		}
		else if(CameraView == 3){
			GameObject.Find ("Camera").GetComponent<FollowObject> ().enabled = false;
			GameObject.Find ("Camera").GetComponent<TouchLogic> ().enabled = true;
			CameraView=0;
		}
	}

	/// <summary>
	/// Time.timeScale 0 stops physics and scaled time. Pause colliders are disabled so pause cannot
	/// stack. OnCross undoes each of these four steps.
	/// </summary>
	void PauseAction()
	{
		foreach (var i in PauseButton) {
			i.GetComponent<Collider>().enabled=false; 
		}
		Time.timeScale = 0;
		Screens [0].SetActive (true);
		Controls.SetActive (false);
	}

	void OnCross()
	{
		Time.timeScale = 1;
		Screens [0].SetActive (false);
		Controls.SetActive (true);
		foreach (var i in PauseButton) {
			i.GetComponent<Collider>().enabled=true; 
		}
	}

	/// <summary>
	/// Replaces Screens[3] with Screens[1].
	/// </summary>
	void OnCancle()
	{
		Screens [3].SetActive (false);
		Screens [1].SetActive (true);
	}

	/// <summary>
	/// Disables every Buttons collider while the rate panel is up; OnRateDismiss turns them back
	/// on.
	/// </summary>
	void OnReview()
	{
		foreach (var i in Buttons) {
			i.GetComponent<Collider>().enabled=false; 
		}
		RateObject.SetActive (true);
	}

	public void OnRateDismiss()
	{
		foreach (var i in Buttons) {
			i.GetComponent<Collider>().enabled=true; 
		}
		RateObject.SetActive (false);
	}

	/// <summary>
	/// The press and release handlers come in pairs and set static flags read by CarControlScript.
	/// A flag stays true until its release handler runs.
	/// </summary>
	void OnForward()
	{
		CarControlScript.OnForwardClick = true;
	}

	void OnForwardRelease()
	{
		CarControlScript.OnForwardClick = false;
	}

	void OnBreak()
	{
		CarControlScript.OnBreakClick = true;
	}

	void OnBreakRelease()
	{
		CarControlScript.OnBreakClick = false;
	}

	void OnBackward()
	{
		CarControlScript.OnBackwardClick = true;
	}

	void OnBackwardRelease()
	{
		CarControlScript.OnBackwardClick = false;
	}

	/// <summary>
	/// Re-enables the Buttons colliders and hides Screens[3].
	/// </summary>
	void OnStoreCancle()
	{
		foreach (var i in Buttons) {
			i.GetComponent<Collider>().enabled=true; 
		}
		Screens [3].SetActive (false);
	}

	/// <summary>
	/// Goes through OnStoreCancle, so Screens[3] is hidden before reward panel 4 shows.
	/// OnRewardPopUpYesNo does the same with panel 5.
	/// </summary>
	public void OnRewardPopUp () 
	{
		OnStoreCancle ();
			Screens [4].SetActive (true);
	}

	public void OnRewardPopUpYesNo () 
	{
		OnStoreCancle ();
		Screens [5].SetActive (true);
	}

	/// <summary>
	/// When loadedLevel is 1 nothing changes, so panel 4 stays open and Screens[3] is not restored.
	/// On other levels the completion screen returns. The YesNo variant below does the same for
	/// panel 5.
	/// </summary>
	public void OnRewardPopUpDismiss()
	{
		if (Application.loadedLevel != 1) {
				Screens [3].SetActive (true);
				Screens [4].SetActive (false);
		}
	}

	public void OnRewardPopUpDismissYesNo()
	{
		if (Application.loadedLevel != 1) {
			Screens [3].SetActive (true);
			Screens [5].SetActive (false);
		}

	}
}
