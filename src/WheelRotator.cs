/*
 * Spins about X by CurrentSpeed/7 degrees each frame; speed starts at PlayerCarSpeed and grows
 * 0.005 per frame until it exceeds MaxSpeed.
 */
using UnityEngine;

public class WheelRotator : MonoBehaviour 
{
	public float MaxSpeed                       =   180;
	private float CurrentSpeed;
	void Start()
	{
		CurrentSpeed = PlayerPrefs.GetFloat ("PlayerCarSpeed",0);
	
	}
	void Update()
	{
		if (CurrentSpeed <= MaxSpeed) 
		{
			CurrentSpeed += 0.005f;
		}
		transform.Rotate (CurrentSpeed/7, 0, 0);
	}
}
