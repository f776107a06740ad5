/*
 * Detects the player car's collisions, counting opponent hits as damage and handling pickups by
 * their tag. OnCollisionEnter raises CarHitValue, lowers the HealthBarImg fill and plays a hit
 * sound that depends on the lane. When hits reach MaxCarHitValue it starts a crash: the follower
 * is disabled, the rigidbody is launched and spun, and timed Invoke calls end the spin and then
 * ask GMCS to show the revive objects. Every frame, Update maps the remaining hits onto smoke
 * trails, the LOW_HEALTH pref and the low-health audio. OnRevive undoes the crash state, and
 * pickups write counters to PlayerPrefs and switch on sound objects that later Invoke calls turn
 * off.
 */
using UnityEngine;
using UnityEngine.UI;


public class CollisionDetectorCS : MonoBehaviour
{
	/// <summary>
	/// Set to "CD OnRevive" by OnRevive and shown by OnGUIs.
	/// </summary>
	string Status = "no value";
	/// <summary>
	/// These pickup strings are only written on a pickup and read by the OnGUIs labels.
	/// </summary>
	public string fuelpick;
	public string cashpick;
	/// <summary>
	/// Holds the name of the parent of the opponent collider hit most recently.
	/// </summary>
	public string opponenthit;
	public string timepick;
	public string boostpick;
	public string healthpick;
	/// <summary>
	/// Hits taken since the last revive. Health pickups lower it, and OnRevive sets it back to 0.
	/// </summary>
	public int CarHitValue;
	public hoMove ParentMover;
	public ObjectFollowCS ParentFollower;
	public GameObject CrashCamera;
	Vector3 CrashRotation1 = new Vector3 (0, 10, 0);
	Vector3 CrashRotation2 = new Vector3 (0, -10, 0);
	/// <summary>
	/// True from the crash until LerpFalse runs 1.5 s later, and during that time Update applies
	/// the spin torque.
	/// </summary>
	bool LerpCar = false;
	
	
	/// <summary>
	/// Set to 1–4 at the crash, and selects the direction and strength of the spin torque.
	/// </summary>
	int CrashSpin;
	
	
	public Game_Manager_CS GMCS;
	public PlayerCarAI_CS PCAI;
	/// <summary>
	/// Local pose recorded in Start, so that OnRevive can put the car back relative to its parent.
	/// </summary>
	Vector3 OrignalPosition;
	Vector3 OrignalRotation;
	public Image HealthBarImg;


	public GameObject SmokeTrail1;				
	public GameObject SmokeTrail2;				
	public GameObject SmokeTrail3;				
	public GameObject SmokeTrail4;
	public GameObject SmokeTrail5;								
	
	
	/// <summary>
	/// Number of hits before a crash, and also the divisor for each health-bar step: with 10, every
	/// hit removes 0.1 of the fill.
	/// </summary>
	public int MaxCarHitValue = 10;
	public Transform MainCamera;

	
	



	public GameObject LowHealthBeepAudio;
	public GameObject LowHealthAudio;

	public GameObject CarSkidMarks;
	
	public AudioClip FirstHitSound;
	public AudioClip FirstHitSound2;
	public AudioClip FirstHitSound3;
	public AudioClip FirstHitSound4;
	public AudioClip FirstHitSound5;
	
	
	
	public AudioClip CarSkidSound;
	public AudioClip CarSkidSound2;
	
	public GameObject CashPickupSound;
	public GameObject HealthPickupSound;
	public GameObject FuelPickupSound;
	public GameObject FuelPickupSound2;
	public GameObject HealthPickupSound2;
	
	public GameObject BoostPickupSound;
	public GameObject MotionPickupSound;
	
	public GameObject RevivePickupSound;
	
	
	public GameObject BoostPlus1Obj;
	public GameObject MotionPlus1Obj;
	
	
	public GameObject CarHitEffect;
	public GameObject CarHitEffect2;
	public PlayerFuelManagerCS PFMCS;
	
	

	public ShakerCS SCS;
	
	/// <summary>
	/// Stops the crash sequence from starting again on later hits until OnRevive clears it.
	/// </summary>
	bool once = false;
	
	void Start ()
	{
		
		CrashCamera.SetActive (false);
		CarSkidMarks.SetActive (false);
		OrignalPosition = transform.localPosition;
		OrignalRotation = transform.localEulerAngles;
		MotionPlus1Obj.SetActive (false);
		BoostPlus1Obj.SetActive (false);

	}

	/// <summary>
	/// Branches on how many hits remain, MaxCarHitValue − CarHitValue. With Max 10: 8 hits leave 2
	/// remaining, so only SmokeTrail4 is on; 9 hits leave 1, so trails 1 and 5 are on and
	/// LOW_HEALTH is 1; 10 or more hits turn on only trail 1.
	/// </summary>
	void Update ()
	{
	

		if (CarHitValue >= MaxCarHitValue) {
			SmokeTrail1.SetActive (true);
			SmokeTrail2.SetActive (false);
			SmokeTrail3.SetActive (false);
			SmokeTrail4.SetActive (false);
			SmokeTrail5.SetActive (false);
			// At or past the maximum only the beep object is switched off, and LowHealthAudio
			// keeps whatever state it had.
			PlayerPrefs.SetInt ("LOW_HEALTH", 0);
			
			// The audio objects are only toggled when SOUND is 1, so with sound off they stay as
			// they were last set.
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				LowHealthBeepAudio.SetActive (false);
				
				
			}
		} else if (MaxCarHitValue - CarHitValue == 1) {
			
			
			SmokeTrail1.SetActive (true);
			SmokeTrail2.SetActive (false);
			SmokeTrail3.SetActive (false);
			SmokeTrail4.SetActive (false);
			SmokeTrail5.SetActive (true);
			PlayerPrefs.SetInt ("LOW_HEALTH", 1);
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				LowHealthAudio.SetActive (true);
				LowHealthBeepAudio.SetActive (true);
				
			}
			
			
		} else if (MaxCarHitValue - CarHitValue == 2) {
			
			SmokeTrail1.SetActive (false);
			SmokeTrail2.SetActive (false);
			SmokeTrail3.SetActive (false);
			SmokeTrail4.SetActive (true);
			SmokeTrail5.SetActive (false);
			PlayerPrefs.SetInt ("LOW_HEALTH", 0);
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				LowHealthAudio.SetActive (false);
				LowHealthBeepAudio.SetActive (false);
				
			}
		} else if (MaxCarHitValue - CarHitValue == 3) {
			SmokeTrail1.SetActive (false);
			SmokeTrail2.SetActive (false);
			SmokeTrail3.SetActive (true);
			SmokeTrail4.SetActive (false);
			SmokeTrail5.SetActive (false);
			PlayerPrefs.SetInt ("LOW_HEALTH", 0);
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) { 
				LowHealthAudio.SetActive (false);
				LowHealthBeepAudio.SetActive (false);
				
			}
		} else if (MaxCarHitValue - CarHitValue == 4) {
			SmokeTrail1.SetActive (false);
			SmokeTrail2.SetActive (true);
			SmokeTrail3.SetActive (false);
			SmokeTrail4.SetActive (false);
			SmokeTrail5.SetActive (false);
			PlayerPrefs.SetInt ("LOW_HEALTH", 0);
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				LowHealthAudio.SetActive (false);
				LowHealthBeepAudio.SetActive (false);
				
			}
		} else if (MaxCarHitValue - CarHitValue >= 5) {
			SmokeTrail1.SetActive (false);
			SmokeTrail2.SetActive (false);
			SmokeTrail3.SetActive (false);
			SmokeTrail4.SetActive (false);
			SmokeTrail5.SetActive (false);
			PlayerPrefs.SetInt ("LOW_HEALTH", 0);
			
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				LowHealthAudio.SetActive (false);
				LowHealthBeepAudio.SetActive (false);
				
			}
		}
		
		
		// Torque about Y is applied each frame during the 1.5 s window. Cases 1 and 4 turn one way
		// and 2 and 3 the other, and 3 and 4 are stronger.
		if (LerpCar == true) {
			if (CrashSpin == 1) {
				
				GetComponent<Rigidbody>().AddTorque (0, 100, 0);
			}
			
			
			if (CrashSpin == 2) {
				
				GetComponent<Rigidbody>().AddTorque (0, -100, 0);
			}
			
			if (CrashSpin == 3) {
				
				GetComponent<Rigidbody>().AddTorque (0, -120, 0);
			}
			
			if (CrashSpin == 4) {
				
				GetComponent<Rigidbody>().AddTorque (0, 120, 0);
			}
			
		}
		
	}




	/// <summary>
	/// These Disable methods are called by name through Invoke strings, so a rename makes those
	/// calls quietly do nothing.
	/// </summary>
	void DisableFuelPickup ()
	{
		FuelPickupSound.active = false;
	}
	
	void DisableFuelPickup2 ()
	{
		FuelPickupSound2.active = false;
	}

	void DisableCashPickup ()
	{
		CashPickupSound.active = false;
	}
	
	void DisableHealthPickup ()
	{
		HealthPickupSound.active = false;
	}
	
	void DisableHealthPickup2 ()
	{
		HealthPickupSound2.active = false;
	}
	void DisableBoostPickup ()
	{
		BoostPickupSound.active = false;
	}
	
	void DisableMotionPickup ()
	{
		MotionPickupSound.active = false;
	}

	void DisableRevivePickup ()
	{
		RevivePickupSound.active = false;
	}
	
	
	/// <summary>
	/// Runs 2 s after the pickup. It adds one to the stored count and resets the matching
	/// AUDIO_ONCE flag to 0.
	/// </summary>
	void IncreaseSlowMotionPickup ()
	{
		PlayerPrefs.SetInt ("SLOW_PICKUP_NUMBERS", PlayerPrefs.GetInt ("SLOW_PICKUP_NUMBERS", 0) + 1);
		PlayerPrefs.SetInt ("SLOW_AUDIO_ONCE", 0);
	}
	
	void IncreaseBoostPickup ()
	{
		PlayerPrefs.SetInt ("BOOST_PICKUP_NUMBERS", PlayerPrefs.GetInt ("BOOST_PICKUP_NUMBERS", 0) + 1);
		PlayerPrefs.SetInt ("BOOST_AUDIO_ONCE", 0);
	}
	
	
	
	/// <summary>
	/// Spawns both hit effects on each physics step while the car touches an opponent. This is
	/// skipped while paused (timeScale 0) or during the start-up animation.
	/// </summary>
	void OnCollisionStay (Collision obj)
	{

		
		
		
		if (obj.collider.gameObject.tag == "Opponent" && Time.timeScale != 0 && PlayerPrefs.GetInt ("Playing_Start_Up_Animation", 0) == 0) {
			ContactPoint contact = obj.contacts [0];
			
			
			
			// Turns the effect so that its up axis follows the contact normal at the first contact
			// point.
			Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
			
			
			Vector3 pos = contact.point;
			
			
			
			Instantiate (CarHitEffect, pos, rot);
			Instantiate (CarHitEffect2, pos, rot);
			
		}
		
	}

	
	/// <summary>
	/// Opponent handling has its own if, and pickups are then chosen by tag in an else-if chain.
	/// </summary>
	void OnCollisionEnter (Collision obj)
	{
		
		
		
	
		
		if (obj.collider.gameObject.tag == "Opponent" && PlayerPrefs.GetInt ("Playing_Start_Up_Animation", 0) == 0) {
			// The opponent's collider must have a parent transform, because its name is read from
			// there.
			opponenthit = obj.collider.gameObject.transform.parent.name;
			// Damage only counts when MOTION_BLUR is 0 and the level is not Level_Tutorial. Sound,
			// shake and the crash check run anyway.
			if (PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && Application.loadedLevelName != "Level_Tutorial") {
				CarHitValue = CarHitValue + 1;
				// Example with Max 10: the fill goes from 1.0 to 0.9.
				HealthBarImg.fillAmount -= 1f / MaxCarHitValue;
				
			}
			
			
			
			
			
			
			// The side lanes −1 and 1 pick one of two clips at random, since the integer
			// Random.Range(1, 3) returns 1 or 2. Lane 0 plays FirstHitSound, and any other lane
			// value plays nothing.
			if (PCAI.CarLane == -1) {
				if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
					switch (Random.Range (1, 3)) {
					case 1:
						PlayClipAt (FirstHitSound2, MainCamera.position, 0.75f);
						break;
					case 2:
						PlayClipAt (FirstHitSound3, MainCamera.position, 1);
						break;
						
					}
				}
			} else if (PCAI.CarLane == 0) {
				if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
					PlayClipAt (FirstHitSound, MainCamera.position, 1);
				}
			} else if (PCAI.CarLane == 1) {
				if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
					switch (Random.Range (1, 3)) {
					case 1:
						PlayClipAt (FirstHitSound2, MainCamera.position, 0.75f);
						break;
					case 2:
						PlayClipAt (FirstHitSound3, MainCamera.position, 1);
						break;
						
					}
				}
			}

			SCS.shake = 0.6f;
			
			// The crash needs the hit limit reached, no revive screen showing and once still
			// false. A hit at or past the limit once the crash has started matches neither branch.
			if (CarHitValue >= MaxCarHitValue && GMCS.Revive_Screen == false && once == false) {
				once = true;
				
				print ("crash now");
				// The follower is disabled and the body made non-kinematic before the force is
				// added, so physics rather than the follower moves the car.
				ParentFollower.enabled = false;
				GetComponent<Rigidbody>().isKinematic = false;
				GetComponent<Rigidbody>().AddForce(transform.forward * 200000);
				GetComponent<Rigidbody>().AddTorque (100, 2000, 100); 
				
				CrashCamera.SetActive (true);
				
				CarSkidMarks.active = true;

				if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
					PlayClipAt (CarSkidSound, MainCamera.position, 0.2f);
					PlayClipAt (CarSkidSound2, MainCamera.position, 0.2f);
				}
				
				// DontRequireReceiver keeps SendMessage from reporting an error when nothing on
				// the opponent handles the message.
				obj.collider.gameObject.SendMessage ("OnPlayerCrash", SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetString ("LEVEL_FAILED_REASON", "Destroyed");
				LerpCar = true;
				// Random.Range(1, 5) returns 1–4, and each value sets the matching CrashSpin.
				switch (Random.Range (1, 5)) {
				case 1:
					CrashSpin = 1;
					break;
				case 2:
					CrashSpin = 2;
					break;
				case 3:
					CrashSpin = 3;
					break;
				case 4:
					CrashSpin = 4;
					break;
					
					
				}
				
				
				// Order: the spin stops at 1.5 s, and at 3 s the body sleeps and the revive
				// objects are shown.
				Invoke ("LerpFalse", 1.5f);
				
				Invoke ("StopRigidBody", 3);
				
				
			} else if (CarHitValue < MaxCarHitValue) {
				obj.collider.gameObject.SendMessage ("OnPlayerHit", SendMessageOptions.DontRequireReceiver);
				
			}
		}
		
		
		
		
		
		
		
		
		if (obj.collider.gameObject.tag == "FuelPickUp") {
			// Pickups are destroyed after a 0.01 s delay instead of right away.
			Destroy (obj.collider.gameObject, 0.01f);
			print ("Fuel PickUp");
			PFMCS.REFILL = true;
			fuelpick = "Fuel PickUp";
			
			
			// The two fuel sounds have different lengths, so each one gets its own Invoke to
			// switch it off.
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				FuelPickupSound.active = true;
				Invoke ("DisableFuelPickup", 1.2f);
			}
			
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				FuelPickupSound2.active = true;
				Invoke ("DisableFuelPickup2", 1.6f);
			}
			
			
			
		} else if (obj.collider.gameObject.tag == "CashPickUp") {
			cashpick = "Cash PickUp";
			// Adds 10 to CURRENT_CASH. The object needs a Translate component; it rises at Y speed
			// 2 and is destroyed after 1 s.
			PlayerPrefs.SetInt ("CURRENT_CASH", PlayerPrefs.GetInt ("CURRENT_CASH", 0) + 10);
			obj.collider.gameObject.GetComponent<Translate> ().TranslationSpeedY = 2;
			
			Destroy (obj.collider.gameObject, 1); 
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				CashPickupSound.active = true;
				Invoke ("DisableCashPickup", 0.12f);
			}
			
			
			
			
			
		} else if (obj.collider.gameObject.tag == "HealthPickUp") {
			Destroy (obj.collider.gameObject, 0.01f);
			print ("Health PickUp");
			healthpick = "Health PickUp";
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				HealthPickupSound.active = true;
				Invoke ("DisableHealthPickup", 1.66f);
			}
			
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				HealthPickupSound2.active = true;
				Invoke ("DisableHealthPickup2", 1.6f);
			}
			
			
			// Restores one step. With Max 10, a fill of 0.7 becomes 0.8 and hits go from 3 to 2. A
			// fill of 0.9 or more snaps to 1 with 0 hits.
			if (HealthBarImg.fillAmount < 1 - (1f / MaxCarHitValue)) {
				HealthBarImg.fillAmount += 1f / MaxCarHitValue;
				CarHitValue = CarHitValue - 1;
			} else if (HealthBarImg.fillAmount >= 1 - (1f / MaxCarHitValue)) {
				HealthBarImg.fillAmount = 1f;
				CarHitValue = 0;
			}
			
			
			
		} else if (obj.collider.gameObject.tag == "BoostPickUp") {
			Destroy (obj.collider.gameObject, 0.01f);
			print ("Boost PickUp");
			boostpick = "Boost PickUp";
			BoostPlus1Obj.SetActive (true);
			// The boost count is added 2 s later, while the +1 indicator shows at once.
			Invoke ("IncreaseBoostPickup", 2);
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				BoostPickupSound.active = true;
				Invoke ("DisableBoostPickup", 2f);
				
			}
		} else if (obj.collider.gameObject.tag == "MotionPickUp") {
			Destroy (obj.collider.gameObject, 0.01f);
			print ("Motion PickUp");
			timepick = "Motion PickUp";
			MotionPlus1Obj.SetActive (true);
			
			Invoke ("IncreaseSlowMotionPickup", 2);
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				MotionPickupSound.active = true;
				Invoke ("DisableMotionPickup", 2);
				
			}
		} else if (obj.collider.gameObject.tag == "RevivePickUp") {
			Destroy (obj.collider.gameObject, 0.01f);
			print ("Revive PickUp");
			
			// Unlike boost and motion, the revive count goes up immediately.
			PlayerPrefs.SetInt ("REVIVE_PICKUP_NUMBERS", PlayerPrefs.GetInt ("REVIVE_PICKUP_NUMBERS", 0) + 1);
			
			
			
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				RevivePickupSound.active = true;
				Invoke ("DisableRevivePickup", 2f);
				
			}
		}
		
		
		
		
	}
	
	/// <summary>
	/// Plays a clip on a temporary GameObject. spatialBlend 0 makes it 2D, so the position and
	/// rolloff settings don't change how it sounds. The object is destroyed 0.1 s after the clip's
	/// length.
	/// </summary>
	AudioSource PlayClipAt (AudioClip clip, Vector3 pos, float vol)
	{
		GameObject tempGO = new GameObject ("TempAudio");
		
		tempGO.transform.position = pos;
		
		AudioSource aSource = tempGO.AddComponent<AudioSource> ();
		aSource.clip = clip;
		
		aSource.pitch = 1.1f;
		aSource.volume = vol;
		aSource.rolloffMode = AudioRolloffMode.Linear;
		aSource.spatialBlend = 0; // This sets the AudioSource to 2D
		aSource.spread = 0;
		aSource.maxDistance = 15000;
		aSource.Play ();
		
		Destroy (tempGO, clip.length + 0.1f);
		
		return aSource;	
	}
	
	
	
	void LerpFalse ()
	{		
		LerpCar = false;
		
		
	}
	
		
		
		
	
	/// <summary>
	/// Sleep halts the body where it stopped, and then GMCS shows the revive objects.
	/// </summary>
	void StopRigidBody ()
	{
		
		GetComponent<Rigidbody>().Sleep ();
		GMCS.ShowReviveObjects ();
		
	}


	/// <summary>
	/// Also called by name from OnRevive, 0.1 s after a revive.
	/// </summary>
	public void DisableCrashCamera()
	{
		CrashCamera.SetActive (false);
	}
	
	
	void OnGUIs ()
	{

		GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.2f, 200, 40), "CDCS :" + Status);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + opponenthit);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + timepick);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + fuelpick);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + cashpick);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + boostpick);
		GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.2f, 200, 40), "PlayerHit :" + healthpick);
	}
	
	
	

	/// <summary>
	/// Reverses the crash: the follower is back on, the body is kinematic, health is full, hits are
	/// 0 and the fail reason is reset. The crash camera turns off after 0.1 s.
	/// </summary>
	public void OnRevive ()
	{
		Status = "CD OnRevive";

		once = false;
		ParentFollower.enabled = true;
		GetComponent<Rigidbody>().isKinematic = true;
		HealthBarImg.fillAmount = 1;
		Invoke ("DisableCrashCamera", 0.1f);
		PlayerPrefs.SetString ("LEVEL_FAILED_REASON", "No Reason");
		CarHitValue = 0;
		CarSkidMarks.SetActive (false);
		// Lane −1 places the car 4.7 units to the left on local x and lane 1 places it 4.7 to the
		// right. Any other lane value leaves the position unchanged.
		if (PCAI.CarLane == -1) {
			transform.localPosition = OrignalPosition + new Vector3 (-4.7f, 0, 0);
		} else if (PCAI.CarLane == 0) {
			transform.localPosition = OrignalPosition + new Vector3 (0, 0, 0);
		} else if (PCAI.CarLane == 1) {
			transform.localPosition = OrignalPosition + new Vector3 (4.7f, 0, 0);
		}
		
		transform.localEulerAngles = OrignalRotation;
	}

}
