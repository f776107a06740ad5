/*
 * Plays the car's lane-change clips on the attached Animation component. Each clip is set to
 * LaneChangingSpeed and cross-faded in over 0.2 s.
 */
using UnityEngine;

public class LaneChangerCS : MonoBehaviour
{
	public float LaneChangingSpeed = 1.75f;

	// Use this for initialization
	void Start ()
	{
		// Two scheduled raises of 0.25 each take the speed from 1.75 to 2.0 after 1 s and to 2.25
		// after 3 s.
		Invoke ("IncreaseLaneChangingSpeed", 1f);
		Invoke ("IncreaseLaneChangingSpeed", 3f);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void IncreaseLaneChangingSpeed ()
	{
		LaneChangingSpeed = LaneChangingSpeed + 0.25f;
	}

	public void PlayMovingFromMiddleToRight ()
	{
		// The speed is set on the clip's state before the cross-fade, so a clip started after a
		// raise plays at the new rate.
		GetComponent<Animation> ()["PlayerCarMovingRightFromMiddle"].speed = LaneChangingSpeed;
		GetComponent<Animation> ().CrossFade ("PlayerCarMovingRightFromMiddle", 0.2f);
	}
	public void PlayMovingFromMiddleToLeft ()
	{
		GetComponent<Animation> () ["PlayerCarMovingLeftFromMiddle"].speed = LaneChangingSpeed;
		GetComponent<Animation> ().CrossFade("PlayerCarMovingLeftFromMiddle",0.2f);
	}

	public void PlayMovingFromRightToMiddle ()
	{
		GetComponent<Animation> () ["PlayerCarMovingMiddleFromRight"].speed = LaneChangingSpeed;
		GetComponent<Animation> ().CrossFade("PlayerCarMovingMiddleFromRight",0.2f);
	}
	public void PlayMovingFromLeftToMiddle ()
	{
		GetComponent<Animation> () ["PlayerCarMovingMiddleFromLeft"].speed = LaneChangingSpeed;
		GetComponent<Animation> ().CrossFade("PlayerCarMovingMiddleFromLeft",0.2f);
	}
}
