/*
 * Draws an on-screen steering wheel with IMGUI and turns a finger dragging around it into a
 * rotation angle. Start picks the texture and sizes the wheel at the bottom-left. Update tracks
 * one finger by id while it is held, accumulating the change in its angle around the centre, and
 * springs the wheel back to zero when released. The static angle exposes the scaled result to the
 * car script.
 */
using UnityEngine;

public class Steering : MonoBehaviour
{
    public Texture2D SteeringTexture;

    /// <summary>
    /// Clamp for RotationAngle in both directions; at 400 the exported angle tops out at 60.
    /// </summary>
    public float maximumRotationAngle = 400;
    private float SteeringSize = 500;
    private float RotationAngle;    

    private bool SteeringBeingHeld;
    private Rect SteeringPosition;
    private Vector2 SteeringCenter;

    private float TempAngle = 0.0f;
    private Vector2 touchPosition;
    public Vector2 deltaPivot = Vector2.zero;
    public float SteeringFreeSpeed = 250;
   
    private int touchId = -1;

    public static float angle;

    private void Start()
    {
        Input.multiTouchEnabled = true;
        // "Player" values 1 to 5 pick textures 0 to 4; any other value keeps the texture set on
        // the component.
        switch (PlayerPrefs.GetInt("Player"))
        {
            case 1:
                SteeringTexture = ChangeTexture.SteeringTextures[0];
                break;
            case 2:
                SteeringTexture = ChangeTexture.SteeringTextures[1];
                break;
            case 3:
                SteeringTexture = ChangeTexture.SteeringTextures[2];
                break;
            case 4:
                SteeringTexture = ChangeTexture.SteeringTextures[3];
                break;
            case 5:
                SteeringTexture = ChangeTexture.SteeringTextures[4];
                break;
            default:
                break;

        }

        if (Screen.height > 768)
        {
            SteeringSize = 550;
        }
        else
        {
            SteeringSize = 350;

        }

        SteeringBeingHeld = false;
        // The rect is in GUI space with y pointing down, while the centre is in screen space with
        // y pointing up, as touches report. Example: screen height 720 and size 350 give rect y
        // 370 and centre (185, 175).
        SteeringPosition = new Rect(10, Screen.height - SteeringSize, SteeringSize, SteeringSize);
        SteeringCenter = new Vector2(SteeringPosition.x + SteeringPosition.width * 0.5f, Screen.height - SteeringPosition.y - SteeringPosition.height * 0.5f);
        RotationAngle = 0;
    }

    private void Update()
    {
        // Uses the previous frame's rotation, negated and scaled by 0.15, so a RotationAngle of
        // -400 gives 60.
        angle = -RotationAngle * 0.15f;

        // While InGame.EnableControls is true, the held branch is skipped and the wheel returns to
        // centre.
        if (SteeringBeingHeld && !InGame.EnableControls)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPosition = touch.position;

                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
                        SteeringBeingHeld = false; 
                }
            }

            // This local shadows the static field. Vector2.Angle is unsigned, from 0 to 180, so
            // the finger's side of the centre sets the direction below.
            float angle = Vector2.Angle(Vector2.up, touchPosition - SteeringCenter);

            // A 20-pixel dead zone around the centre, where the angle would jump.
            if (Vector2.Distance(touchPosition, SteeringCenter) > 20.0f)
            {
                if (touchPosition.x > SteeringCenter.x)
                    RotationAngle -= (angle - TempAngle);
                else
                    RotationAngle += (angle - TempAngle);
            }

            if (RotationAngle > maximumRotationAngle)
                RotationAngle = maximumRotationAngle;
            else if (RotationAngle < -maximumRotationAngle)
                RotationAngle = -maximumRotationAngle;

            // Keeping the last angle means only the change since the previous frame is added.
            TempAngle = angle;
        }
        else
        {

           
            foreach (Touch touch in Input.touches)
            {
                    Debug.Log("touch122");
                    if (touch.phase == TouchPhase.Began)
                    {
                        Debug.Log("touch12");
                        // The touch y is flipped into GUI space before testing the rect.
                        if (SteeringPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                        {
                            Debug.Log("touch1");
                            SteeringBeingHeld = true;
                            TempAngle = Vector2.Angle(Vector2.up, touch.position - SteeringCenter);
                            touchId = touch.fingerId;
                        }
                    }
            }

            if (!Mathf.Approximately(0, RotationAngle))
            {
                // Example: speed 250 at 0.02 s per frame turns back 5 degrees per frame, snapping
                // to zero on the last step.
                var angle = SteeringFreeSpeed * Time.deltaTime;
                if (Mathf.Abs(angle) > Mathf.Abs(RotationAngle))
                {
                    RotationAngle = 0;
                }
                else if (RotationAngle > 0)
                {
                    RotationAngle -= angle;

                }
                else
                {
                    RotationAngle += angle;
                }
            }
        }
    }

    private void OnGUI()
    {
        Matrix4x4 temp = GUI.matrix;
        // Rotates around the rect centre plus deltaPivot; the saved matrix is restored so later
        // GUI draws unrotated.
        GUIUtility.RotateAroundPivot(-RotationAngle, SteeringPosition.center + deltaPivot);
        GUI.DrawTexture(SteeringPosition, SteeringTexture);
        GUI.matrix = temp;
    }
}
