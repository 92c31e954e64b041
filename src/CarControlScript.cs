/*
 * Drives a four-wheel car each frame from on-screen button flags and tilt or steering-wheel input,
 * or from keyboard axes when touch is off. Update turns the static click flags into a direction
 * and a brake torque. It then derives an engine RPM from the averaged wheel rpm and the current
 * gear ratio, and lets ShiftGearUpDown pick a new gear. Finally it sets the engine-sound pitch,
 * spreads torque over all four wheels and steers the front pair. Awake must run first: it clears
 * the shared static flags, sets the centre of mass and reads the steering mode from PlayerPrefs.
 */
using UnityEngine;

public class CarControlScript : MonoBehaviour
{
    public bool EnableTouch;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public float VehicleTorque = 100;
    public float TopRPM = 500;
    public float MinmumRPM = 100;

    /// <summary>
    /// Indexed by VehilcleCurrentGear. Torque is divided by the ratio and wheel rpm is multiplied
    /// by it, so a higher ratio gives less torque and a higher derived RPM.
    /// </summary>
    public float[] vehilcleGearsRatio;
    public int VehilcleCurrentGear;
    private float CurrentRPM;

    /// <summary>
    /// Static so on-screen buttons elsewhere can set them; Awake clears them because statics
    /// outlive a scene reload.
    /// </summary>
    public static bool OnForwardClick=false;
	public static bool OnBackwardClick;
	public static bool OnBreakClick;
    public int InputControl;
	private int Movevehicle;
    public float MassValueMobile = -0.75f;
    public float MassValueEditor = -1f;

    void Awake()
    {
        OnForwardClick = false;
        OnBackwardClick = false;
        OnBreakClick = false;
        EnableTouch = true;
        Application.LoadLevelAdditive("Hud");

        if (EnableTouch)
        {
            Input.multiTouchEnabled = true;

            // Only the y component of the centre of mass is replaced, lowering it so the body
            // resists rolling.
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, MassValueMobile, GetComponent<Rigidbody>().centerOfMass.z);
        }
        else
        {
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, MassValueEditor, GetComponent<Rigidbody>().centerOfMass.z);
        }

        // With tilt control, 0 by default, InGame's Start hides the Hud's on-screen wheel: the Hud
        // requested above comes in only at the next frame.
        InputControl = PlayerPrefs.GetInt("Controls",0);
    }
    
	void Update ()
	{
		// Forward wins over brake, and brake wins over backward, when several flags are set at
		// once. With no flag set, brakeTorque keeps whatever the last branch assigned.
		if (OnForwardClick)
		{
			Movevehicle=1;
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque=0;
			RearLeftWheel.brakeTorque=0;
			RearRightWheel.brakeTorque=0;

			
		}
		else if (OnBreakClick )
		{
			Movevehicle=0;
			FrontLeftWheel.brakeTorque=60;
			FrontRightWheel.brakeTorque=60;
			RearLeftWheel.brakeTorque=60;
			RearRightWheel.brakeTorque=60;

		}
		else if (OnBackwardClick)
		{
			Movevehicle=-1;
			FrontLeftWheel.brakeTorque=0;
			FrontRightWheel.brakeTorque=0;
			RearLeftWheel.brakeTorque=0;
			RearRightWheel.brakeTorque=0;
		}
		else
		{
			Movevehicle=0;
		}

        
        // Drag grows with speed, which limits top speed; for example 6 m/s gives a drag of 2.
        GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 3;
        // Example: wheel rpm averaging 100 in a gear of ratio 3 gives CurrentRPM 300.
        CurrentRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm + RearRightWheel.rpm + RearLeftWheel.rpm) / 4) * vehilcleGearsRatio[VehilcleCurrentGear];
		ShiftGearUpDown ();
		
		
        if (PlayerPrefs.GetInt("SOUND") == 1)
        {
            // Example: CurrentRPM 250 with TopRPM 500 gives a pitch of 1.0; the result is capped
            // at 2 below.
            GetComponent<AudioSource>().pitch = Mathf.Abs(CurrentRPM / TopRPM) + 0.5f;

            if (GetComponent<AudioSource>().pitch > 2)
            {
                GetComponent<AudioSource>().pitch = 2;
            }
        }
        
        if(EnableTouch)
        {
			// Example: VehicleTorque 100 in a gear of ratio 2 gives 50 per wheel, signed by
			// Movevehicle, so it is zero when no button is held.
			FrontLeftWheel.motorTorque = VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear] * Movevehicle;
			FrontRightWheel.motorTorque = VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear] * Movevehicle;
			RearRightWheel.motorTorque = VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear] * Movevehicle;
			RearLeftWheel.motorTorque = VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear] * Movevehicle;

            if (InputControl == 1)
            {
			// Steering.angle is the on-screen wheel's rotation scaled to degrees, at most 60
			// either way with that script's default limit.
			FrontLeftWheel.steerAngle = Steering.angle;
			FrontRightWheel.steerAngle = Steering.angle;
            }
            else if (InputControl == 0)
            {
                // Example: a tilt of 0.5 gives 50 degrees, which the checks below clamp to 35.
                FrontLeftWheel.steerAngle = 100 * Input.acceleration.x;
                FrontRightWheel.steerAngle = 100 * Input.acceleration.x;

                if (FrontLeftWheel.steerAngle > 35 && FrontRightWheel.steerAngle > 35)
                {
                    FrontLeftWheel.steerAngle = 35;
                    FrontRightWheel.steerAngle = 35;
                }

                if (FrontLeftWheel.steerAngle < -35 && FrontRightWheel.steerAngle < -35)
                {
                    FrontLeftWheel.steerAngle = -35;
                    FrontRightWheel.steerAngle = -35;
                }
            }
        }
        else
        {
            // Keyboard path: the Vertical axis, from -1 to 1, scales torque directly, and
            // Horizontal steers up to 30 degrees.
            FrontLeftWheel.motorTorque = (VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear]) * Input.GetAxis("Vertical");
            FrontRightWheel.motorTorque = (VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear]) * Input.GetAxis("Vertical");
            RearRightWheel.motorTorque = (VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear]) * Input.GetAxis("Vertical");
            RearLeftWheel.motorTorque = (VehicleTorque / vehilcleGearsRatio[VehilcleCurrentGear]) * Input.GetAxis("Vertical");

            FrontLeftWheel.steerAngle = 30 * Input.GetAxis("Horizontal");
            FrontRightWheel.steerAngle = 30 * Input.GetAxis("Horizontal");
        }
    }

    /// <summary>
    /// Upshift scans gears from index 0 upward and picks the first whose ratio keeps front-left rpm
    /// times ratio under TopRPM. Downshift scans from the last index downward for the first that
    /// lifts it above MinmumRPM. If no gear qualifies, the gear stays. Example: ratios {3, 2, 1},
    /// wheel rpm 200, TopRPM 500: 600 fails and 400 passes, so gear 1 is chosen.
    /// </summary>
    void ShiftGearUpDown()
    {
        int temp;

        if (CurrentRPM >= TopRPM)
        {
            temp = VehilcleCurrentGear;
            for (int i = 0; i < vehilcleGearsRatio.Length; i++)
            {
                if (FrontLeftWheel.rpm * vehilcleGearsRatio[i] < TopRPM)
                {
                    temp = i;
                    break;
                }
            }
            VehilcleCurrentGear = temp;
        }

        if (CurrentRPM <= MinmumRPM)
        {
            temp = VehilcleCurrentGear;
            for (int i = vehilcleGearsRatio.Length - 1; i >= 0; i--)
            {
                if (FrontLeftWheel.rpm * vehilcleGearsRatio[i] > MinmumRPM)
                {
                    temp = i;
                    break;
                }
            }
            VehilcleCurrentGear = temp;
        }
    }
}
