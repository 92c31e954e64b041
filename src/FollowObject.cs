/*
 * Chase camera: each LateUpdate places the camera distance behind the target along the yaw held in
 * rotation, eases its height toward target height plus height, and aims at the target. It also
 * starts or stops its own audio from the SOUND preference.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
    public Transform target; 
    public float distance = 10.0f;
	public float heightDamping = 2.0f; 
	public float rotationDamping = 2.0f; 
    public float rotation;
    public float heightOfcamera = 5;

    public float height=5f;
   
    void LateUpdate()
    {

        if (!target) return;

        float targetRotationAngle = rotation;
        float targetHeight = target.position.y + height;

        float currentRotationAngle = rotation;
        float currentHeight = transform.position.y;

        // Both angles come from rotation, so the yaw stays fixed and only the height eases. For
        // example, damping 2 at 0.02 s per frame closes 4% of the height gap each frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
          
        transform.LookAt(target);


        if (PlayerPrefs.GetInt("SOUND") == 1)
        {
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();
        }
        else if (PlayerPrefs.GetInt("SOUND") == 0)
        {
                // SOUND values other than 0 and 1 leave the audio as it is.
                GetComponent<AudioSource>().Stop();

        }
            
    }
}
