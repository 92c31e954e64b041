/*
 * Turns touch drags on a UI widget into a steering value. The widget rotates to follow the finger
 * around its screen-space center, the accumulated angle is clamped to plus or minus wheelAngleMax,
 * and wheelAngleScaledToOne exposes it in the range -1 to 1. After release, Update turns the wheel
 * back to zero at speedRotateBack degrees per second.
 */
using UnityEngine;

public class CarSteeringWheel : MonoBehaviour
{

    public Camera camera;


    public float wheelAngleMax = 500.0f;
    public float wheelAngleScaledToOne;
    public float speedRotateBack = 1000.0f;

    private UIWidget uiWidget;

    private Vector3 wheelCenter;

    private float wheelAngle;
    private float wheelOldAngle;

    private bool isReset;
    private bool isPressed;


    void Start()
    {
        this.uiWidget = this.GetComponent<UIWidget>();
        // The center is captured once at Start, and every later angle is measured from this screen
        // point.
        this.wheelCenter = camera.WorldToScreenPoint(this.uiWidget.worldCenter);
    }

    void Update()
    {
        if (!this.isPressed && !this.isReset)
            this.resetWheel();
    }

    void OnPress(bool isPressed)
    {
        this.isPressed = isPressed;

        // Vector2.Angle is unsigned, from 0 to 180 degrees away from up, so which side the touch
        // is on is decided separately during dragging.
        this.wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - this.wheelCenter.x, UICamera.lastTouchPosition.y - this.wheelCenter.y));
        this.isReset = false;
    }

    void OnDrag(Vector2 delta)
    {
        if (this.isPressed)
        {
            this.doSteeringCalculations();
            this.doSteeringWidgetRotation();
        }
    }


    private void doSteeringCalculations()
    {

        float wheelNewAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - this.wheelCenter.x, UICamera.lastTouchPosition.y - this.wheelCenter.y));

        // Touches within 10 pixels of the center are ignored, because there a small finger
        // movement swings the angle sharply.
        if (Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), new Vector2(this.wheelCenter.x, this.wheelCenter.y)) > 10)
        {
            Debug.Log("Widget Center: " + wheelCenter.x + " last touch pos :" + UICamera.lastTouchPosition.x);
            // On the right half, a growing angle from up means clockwise motion, so it is
            // subtracted; for example, moving from straight up to 30 degrees right lowers
            // wheelAngle by 30.
            if (UICamera.lastTouchPosition.x > this.wheelCenter.x)
                this.wheelAngle -= (wheelNewAngle - this.wheelOldAngle);
            else
                this.wheelAngle += (wheelNewAngle - this.wheelOldAngle);
        }

        if (this.wheelAngle > this.wheelAngleMax)
        {
            this.wheelAngle = this.wheelAngleMax;
        }
        else
            if (this.wheelAngle < -this.wheelAngleMax)
            {
                this.wheelAngle = -this.wheelAngleMax;
            }

        this.wheelOldAngle = wheelNewAngle;
    }

    private void doSteeringWidgetRotation()
    {
        this.transform.rotation = Quaternion.Euler(0, 0, this.wheelAngle);


        if (this.wheelAngle != 0)
        {
            // With max 500, a wheelAngle of -250 gives 0.5; the sign flip makes a clockwise turn
            // positive.
            this.wheelAngleScaledToOne = -this.wheelAngle / this.wheelAngleMax;
        }
        else
        {
            this.wheelAngleScaledToOne = 0;
        }
    }

    private void resetWheel()
    {
        if (!Mathf.Approximately(0, this.wheelAngle))
        {

            this.doSteeringWidgetRotation();

            // With speed 1000 and a deltaTime of 0.016, the wheel turns back 16 degrees per frame;
            // an angle smaller than that step snaps to 0 instead of overshooting.
            float wheelTotalTurn = this.speedRotateBack * Time.deltaTime;

            if (Mathf.Abs(wheelTotalTurn) > Mathf.Abs(this.wheelAngle))
            {
                this.wheelAngle = 0;
            }
            else
            {
                if (this.wheelAngle > 0)
                {
                    this.wheelAngle -= wheelTotalTurn;
                }
                else
                {
                    this.wheelAngle += wheelTotalTurn;
                }
            }
        }
        else
        {
            this.wheelAngle = 0;
            this.wheelAngleScaledToOne = 0;
            this.doSteeringWidgetRotation();
            // isReset stops Update from calling resetWheel again until the next press clears it.
            this.isReset = true;
        }
    }

    /// <summary>
    /// The widget itself is not rotated here; on the next frame Update runs resetWheel, which finds
    /// the angle at 0, rotates the widget upright and sets isReset.
    /// </summary>
    public void reset()
    {
        this.wheelAngleScaledToOne = 0.0f;
        this.wheelAngle = 0;
        this.wheelOldAngle = 0;
        this.isReset = false;
        this.isPressed = false;
    }

    private void log(string info)
    {
        Debug.Log("SteeringWheel " + info);
    }
}
