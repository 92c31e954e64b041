using UnityEngine;
public class Tute : MonoBehaviour {
	
	public float yCenter;
	public int hight = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// PingPong runs from 0 to hight at 20 units/s; subtracting hight/2 centres it, giving ±5
		// around yCenter for 10.
		transform.localPosition = new Vector3(transform.localPosition.x, yCenter +(Mathf.PingPong(Time.time * 20, hight)) - hight /2f, transform.localPosition.z);
	}
}
