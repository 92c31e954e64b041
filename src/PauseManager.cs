/*
 * Handles the pause panel's choices. Each first sets Time.timeScale back to 1 so play is not left
 * frozen, then hides the panel. Resuming turns InGame's controls and pause-button colliders back
 * on, while the other two load a scene.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {

	void Resume(){
		Time.timeScale = 1f;

		this.gameObject.SetActive (false);
		InGame.Controls.SetActive (true);
		foreach (GameObject button in InGame.instance.PauseButton) {
			button.GetComponent<Collider>().enabled = true;
			
		}

	}

	void Restart(){
		Time.timeScale = 1f;
		this.gameObject.SetActive (false);
		Application.LoadLevel (Application.loadedLevel);
		ScoreCounter.minutes = 0;
	}

	void MainMenu(){
		Time.timeScale = 1f;
		this.gameObject.SetActive (false);
		Application.LoadLevel (1);
	}

	void Start () {
		if(PlayerPrefs.GetInt("RemoveAds")!=1 && Application.internetReachability != NetworkReachability.NotReachable){
		}
	}

	void OnEnable () {
		if(PlayerPrefs.GetInt("RemoveAds")!=1 && Application.internetReachability != NetworkReachability.NotReachable){
		}
	}
}
