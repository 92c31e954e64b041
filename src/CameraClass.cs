/*
 * Orbits the camera about the vertical axis around the target's start position each frame, and
 * plays or stops its AudioSource to match the SOUND setting.
 */
using UnityEngine;

public class CameraClass : MonoBehaviour {
	
	public GameObject target;
	private Vector3 point;
	private float speedMod = 15;
	
	void Start(){
		point = target.transform.position;
		transform.LookAt (point);
		}
	
	void Update(){
		transform.RotateAround (point, new Vector3(0.0f, 0.01f, 0.0f), Time.deltaTime*speedMod);
		if(PlayerPrefs.GetInt("SOUND")==1 && !GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();
		else if(PlayerPrefs.GetInt("SOUND")==0)
			GetComponent<AudioSource>().Stop();
	}
}
