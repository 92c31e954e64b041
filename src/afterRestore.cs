/*
 * Deactivates its GameObject two seconds after Start and keeps the latest started instance in a
 * static field.
 */
using UnityEngine;

public class afterRestore : MonoBehaviour {

	public static afterRestore instance;
	// Use this for initialization
	
	void Start () {
		Invoke ("HideAfter2Sec", 2);
		instance = this;
	}
	
	public void Hide ()
	{
	}
	
	void HideAfter2Sec ()
	{
		gameObject.SetActive (false);
	}
}
