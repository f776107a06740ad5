/*
 * Drives an opponent car body's reaction to the player. A hit picks a crash offset from the parent
 * AI's lane and drifts the local transform along it for 1.5 seconds, then snaps back to the pose
 * recorded in Start. A crash disables the follow script, unfreezes the Rigidbody and pushes the
 * body forward and sideways. OnReviveOPP, called from Update while the REVIVED_NOW pref is 1,
 * undoes that physics setup.
 */
using UnityEngine;

public class OppOnCrashCS : MonoBehaviour {

	public Opponent_AI ParentAI = null;
	public ObjectFollowCS ParentMover = null;
	public bool FirstHitImpact;
	// Raised by a hit from the player; Opponent_AI plays the hit animation and clears it.
	public bool Play_First_Hit_Animation;
	private int CrashNumber;
	private Vector3 OrignalPosition;
	private Vector3 OrignalRotation;
	/// <summary>
	/// Offsets by crash number: 1 and 2 push sideways (+x / -x) and forward, while 3 to 6 rise and
	/// move back (-z) with different tilts.
	/// </summary>
	private Vector3 CrashPosition1 = new Vector3(7f,2f,10f);
	private Vector3 CrashRotation1 = new Vector3(20f,20f,20f);
	private Vector3 CrashPosition2 = new Vector3(-7f,2f,10f);
	private Vector3 CrashRotation2 = new Vector3(20f,20f,20f);
	private Vector3 CrashPosition3 = new Vector3(3f,5f,-5f);
	private Vector3 CrashRotation3 = new Vector3(-20f,20f,20f);
	private Vector3 CrashPosition4 = new Vector3(-3f,5f,-5f);
	private Vector3 CrashRotation4 = new Vector3(20f,20f,20f);
	private Vector3 CrashPosition5 = new Vector3(3f,2f,-5f);
	private Vector3 CrashRotation5 = new Vector3(40f,10f,-40f);
	private Vector3 CrashPosition6 = new Vector3(-3f,2f,-5f);
	private Vector3 CrashRotation6 = new Vector3(40f,10f,40f);

	/// <summary>
	/// Keeps only one OnReviveOPP pending at a time. It is cleared when that call runs, so while
	/// REVIVED_NOW stays 1 the revive repeats about every 0.1 s.
	/// </summary>
	private bool Delay;

	
	// Use this for initialization
	void Start () {
		OrignalPosition = transform.localPosition;
		OrignalRotation = transform.localEulerAngles;
		HitImpactFalse ();
	}
	
	// Update is called once per frame
	void Update () {


        if (PlayerPrefs.GetInt("REVIVED_NOW", 0) == 1 && !Delay)
		{
			print ("Revived");
			Delay = true;
			Invoke ("OnReviveOPP", 0.1f);
		}

	
		if(FirstHitImpact)
		{
			if(CrashNumber==1)
			{
				// The target moves with the transform, so this is a steady drift rather than an
				// ease. Each frame adds offset × 3 × deltaTime, which for crash 1 is about 21, 6
				// and 30 local units per second.
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition1, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation1 , Time.deltaTime * 3);	
			}
			else if(CrashNumber==2)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition2, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation2 , Time.deltaTime * 3);
			}
			else if(CrashNumber==3)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition3, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation3 , Time.deltaTime * 3);
			}
			else if(CrashNumber==4)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition4, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation4 , Time.deltaTime * 3);
			}
			else if(CrashNumber==5)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition5, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation5 , Time.deltaTime * 3);
			}
			else if(CrashNumber==6)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + CrashPosition6, Time.deltaTime * 3);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, transform.localEulerAngles + CrashRotation6 , Time.deltaTime * 3);
			}
			
			
			
		}
	}

	void HitImpactFalse()
	{
		transform.localPosition = OrignalPosition;
		transform.localEulerAngles = OrignalRotation;
		FirstHitImpact = false;
	}

	public void OnPlayerCrash()
	{
		print ("Play Player Crash Anim");


		ParentMover.enabled = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		// Ends with only Y position frozen, so the body can slide and rotate across the track
		// plane.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
		GetComponent<Rigidbody>().mass = 200f;

		// Range(1, 3) gives 1 or 2: a forward push, with the side force either to the right or to
		// the left.
		switch (Random.Range (1, 3))
		{
		case 1:
			GetComponent<Rigidbody>().AddForce(this.transform.forward*100000);
			GetComponent<Rigidbody>().AddForce(this.transform.right*50000);
			break;	
		case 2:
			GetComponent<Rigidbody>().AddForce(this.transform.forward*100000);
			GetComponent<Rigidbody>().AddForce(-this.transform.right*50000);
			break;
		}

			
	
	}

    public void OnReviveOPP()
    {
        Delay = false;
        ParentMover.enabled = true;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // All axes are frozen and mass returns to 0.01, undoing OnPlayerCrash's physics setup.
        GetComponent<Rigidbody>().mass = 0.01f;
    }



	public void OnPlayerHit()
	{
		Play_First_Hit_Animation = true;

		// Lane -1 gets crash 2 (-x), lane 1 gets crash 1 (+x), and lane 0 gets one of crashes 3..6
		// from Range(1, 5). Any other lane keeps the previous CrashNumber, which is 0 on the first
		// hit and moves nothing.
		if (ParentAI.CarLane == -1)
		{
			CrashNumber = 2;

		}
		else if(ParentAI.CarLane == 0)
		{
			switch (Random.Range(1,5))
			{
			case 1:
				CrashNumber = 3;
				break;
			case 2:
				CrashNumber = 4;
				break;
			case 3:
				CrashNumber = 5;
				break;
			case 4:
				CrashNumber = 6;
				break;
				
			}
		}
		else if(ParentAI.CarLane == 1)
		{
			CrashNumber = 1;
		}
		FirstHitImpact = true;
		// Every hit schedules its own reset, so a reset from an earlier hit can end a later hit's
		// drift early.
		Invoke ("HitImpactFalse", 1.5f);


	}
	
	void ApplyForce(Rigidbody body)
	{
		// Pushes body away from this object, with a unit-length force applied at this object's
		// position.
		Vector3 dir = body.transform.position - transform.position;
		body.AddForceAtPosition(dir.normalized, transform.position);
	}

}
