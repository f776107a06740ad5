/*
 * Spins the wheel about its local x axis by the mover's speed / 5 degrees per frame, except while
 * time is stopped.
 */
using UnityEngine;

public class PlayerWheelSpeedManager_CS : MonoBehaviour 
{
	public hoMove		PlayerMover;

	private float		SpeedDivisor = 5f;

	void Start () 
	{
	
	}

	void Update () 
	{
		if(Time.timeScale != 0)
		{
			transform.Rotate(PlayerMover.speed / SpeedDivisor , 0, 0);
		}
	}
}
