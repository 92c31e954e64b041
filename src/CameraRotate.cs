using UnityEngine;

public class CameraRotate : MonoBehaviour {
	
	public Transform target;
	// Use this for initialization
	void Start () {
		
	}


	
	// Update is called once per frame
	void Update () {
	
		// Facing the target before each sideways step of 5 units per second keeps it roughly
		// circling the target.
		transform.LookAt (target);
		transform.Translate (Vector3.right * Time.deltaTime * 5);
		if(PlayerPrefs.GetInt("SOUND")==1 && !GetComponent<AudioSource>().isPlaying)
		GetComponent<AudioSource>().Play();
		else if(PlayerPrefs.GetInt("SOUND")==0)
			GetComponent<AudioSource>().Stop();
	}
}
