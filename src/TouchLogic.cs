/*
 * Orbit camera around the target, driven by touch drags. The yaw starts from the camera's own yaw
 * plus Rotationvalue, and the pitch is fixed at 20 degrees. The camera sits distance behind and
 * 1.2 up in that rotated frame.
 */
using UnityEngine;


public class TouchLogic : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 50.0f;
    public float ySpeed = 120.0f;

    public int xsign = 1;

    float x = 0.0f;
    float y = 0.0f;

    public static bool OneTimeRun =false;
    public static bool isMoving ;

    Vector3 lastPosition;
    public float Rotationvalue ;
    float intervel =0f;

    void Start()
    {
        OneTimeRun = true;        
        Vector3 angles = transform.eulerAngles;
        x = angles.y + Rotationvalue;
        y = angles.x;      

        Quaternion rotation = Quaternion.Euler(20, x, 0);
        Vector3 position = rotation * new Vector3(0.0f, 1.2f, -distance) + target.position;

        transform.rotation = rotation;
        transform.position = position;
        lastPosition = target.position;
    }

    void LateUpdate()
    {
        Vector3 perp = transform.TransformDirection(Vector3.up);
        Vector3 up = target.transform.TransformDirection(Vector3.up);

        var dot = Vector3.Dot(perp, up);
       
        // When the camera's up and the target's up point apart, the drag direction is inverted.
        if (dot < 0.0f)
        {
            xsign = -1;
        }
        else
        {
            xsign = +1;
        }

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Moved)
            {

                // Example: a 10-pixel drag with xSpeed 50 turns the yaw by 10 degrees. The camera
                // is repositioned only while a finger moves.
                x -= xsign * touch.deltaPosition.x * xSpeed * 0.02f;
                y -= touch.deltaPosition.y * ySpeed * 0.02f;
                Quaternion rotation = Quaternion.Euler(20, x, 0);


                Vector3 position = rotation * new Vector3(0.0f, 1.2f, -distance) + target.position;

                transform.rotation = rotation;
                transform.position = position;

            }            
        }
    }

}
