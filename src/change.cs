/*
 * After delay seconds, marks the splash as shown so splashmanager won't reload it, then picks the
 * next scene.
 */
using UnityEngine;

public class change : MonoBehaviour {
	
	public float delay;	// Use this for initialization
	void Start () 
	{
	    Invoke ("LoadNextLevelAfterSplash",delay);
	}
	
	
	public void LoadNextLevelAfterSplash(){
		
		splashmanager.firsttime =1;
		// GetInt returns 0 for a missing key, so a first run goes to the consent scene.
		if (PlayerPrefs.GetInt("AcceptConsent")==0){
			Application.LoadLevel("GDPRConsent");
		}
		else{
			Application.LoadLevel("Menu");
		}
	}
	

}
