/*
 * Keeps this transform behind and above the target each LateUpdate, then aims it at the target.
 * Yaw and height are damped separately. Nothing happens while target is unset.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour 
{
	public Transform 	target;

	public bool 		AddRotationOffset;

	public float 		distance = 10.0f, height = 5.0f, heightDamping = 2.0f, rotationDamping = 3.0f, RotationOffsetValue = 5f;

	void LateUpdate () 
	{
		if (!target) {
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		if(AddRotationOffset)
		{
			// LerpAngle takes the short way across 0/360. RotationOffsetValue adds a fixed yaw, 5
			// degrees by default.
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle + RotationOffsetValue, rotationDamping * Time.deltaTime);
		}
		else
		{
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		}
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler (0,currentRotationAngle, 0);
		transform.position = target.position;
		// Steps back distance units along the damped yaw, 10 behind with the defaults. The damped
		// height then replaces y.
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		transform.LookAt (target);
	}
}
