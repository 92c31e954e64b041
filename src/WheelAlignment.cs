/*
 * Moves a visible wheel mesh to match its WheelCollider. The mesh rests one radius above the
 * ground hit, or hangs at full suspension travel, and turns with steering and spin.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour {

	public WheelCollider CurrentCollider;
	private RaycastHit tyreRayHit;
	private float WheelRotation;
	
	void Update () {


		Vector3 ColliderCenterPoint = CurrentCollider.transform.TransformPoint(CurrentCollider.center);
		
		if(Physics.Raycast(ColliderCenterPoint,-CurrentCollider.transform.up,out tyreRayHit,CurrentCollider.suspensionDistance + CurrentCollider.radius))
		{
			transform.position = tyreRayHit.point + (CurrentCollider.transform.up * CurrentCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CurrentCollider.transform.up * CurrentCollider.suspensionDistance);
		}
		transform.rotation = CurrentCollider.transform.rotation * Quaternion.Euler(WheelRotation,CurrentCollider.steerAngle,0);
		// The integer 360/60 is 6, the degrees per second for each rpm, so 100 rpm spins the wheel
		// 600 degrees a second.
		WheelRotation += CurrentCollider.rpm * (360/60) * Time.deltaTime;
		
		WheelHit CorrespondingGroundHit;
		CurrentCollider.GetGroundHit(out CorrespondingGroundHit);
	}
}
