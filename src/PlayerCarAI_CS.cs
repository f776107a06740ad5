/*
 * Drives the player car's forward speed and lane changes. CurrentSpeed is ramped each frame from
 * race state kept in PlayerPrefs and copied into the hoMove mover, except while a boost or slow
 * effect owns the mover. Left and right flags from the scene's swipe detector are consumed here:
 * SwipeCS normally, SwipeCS_Tutorial in the tutorial scene. Each one steps CarLane and plays the
 * matching LaneChangerCS animation. The static counter turns two quick lane changes into skid
 * marks.
 */
using UnityEngine;

public class PlayerCarAI_CS : MonoBehaviour
{
	public SwipeCS				Swiper2;

	public SwipeCS_Tutorial		SwiperT;

	// -1 = Left, 0 = Middle, 1 = Right

	public int					CarLane;

	public LaneChangerCS 		Lane_Changer;

	public hoMove				PlayerCarMover;

	public GameObject			PlayerCar1, PlayerCar2, PlayerCar3, PlayerCar4, PlayerCar5;

	public float				MaxSpeed = 50f, CurrentSpeed = 10f, BoostSpeed_ = 100f;

	public bool					StartMove = true;

	public CollisionDetectorCS  CD;

	public bool					Crash_Car = false;

	/// <summary>
	/// Static, so every instance shares it. It counts lane changes since the last offSkidFunc
	/// reset.
	/// </summary>
	public static  int 			counter = 0;

	public GameObject 		straightSkidMarks;
	public bool 				AtTurn = false;

	void Awake()
	{
		
	}

	public void NormalSpeed()
	{
		PlayerCarMover.ChangeSpeed (MaxSpeed);
	}

	public void BoostSpeed()
	{
		PlayerCarMover.ChangeSpeed (BoostSpeed_);
		print ("Boost Speed");
	}

	void Start() 
	{
		DisableAllPlayerCars();

		ActivateAcquiredPlayerCar();

		// Seeds the "No Reason" sentinel. This class, the fuel manager and SwipeCS compare against
		// it to tell whether the level is still running.
		PlayerPrefs.SetString("LEVEL_FAILED_REASON", "No Reason");

		OffSkidMark ();

	}

	void Update()
	{
		// The sync is skipped while MOTION_BLUR (boost) or SLOW_EFFECT is set, so the speed given
		// by BoostSpeed isn't overwritten each frame. Once both flags clear, the mover follows
		// CurrentSpeed again.
		if(PlayerCarMover.speed != CurrentSpeed && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
		{
			PlayerCarMover.ChangeSpeed(CurrentSpeed);
		}

		if(PlayerPrefs.GetString("LEVEL_FAILED_REASON", "No Reason") == "No Reason")
		{
			// Race finished: the car coasts down by 0.25 per frame, so 50 reaches 0 after 200
			// frames.
			if(PlayerPrefs.GetInt("RACE_COMPLETED", 0) == 1)
			{
				if(CurrentSpeed >= 0.25f)
				{
					CurrentSpeed -= 0.25f;
				}
			}
			else if(AtTurn)
			{
				// At a turn the speed hovers around MaxSpeed - 17. Above it the speed falls 0.125
				// per frame, otherwise it rises 1, so with MaxSpeed 50 it settles near 33.
				if(CurrentSpeed > MaxSpeed - 17)
				{    
					CurrentSpeed -= 0.125f; 
				}
				else
				{
					CurrentSpeed ++;
				}
			}
			else if(CurrentSpeed < MaxSpeed)
			{
				// Steps are per frame, not per second, so going from 10 to 50 takes 40 frames.
				CurrentSpeed ++;
			}
		}
		else if(CurrentSpeed > 0f)
		{
			CurrentSpeed = Mathf.Max (CurrentSpeed - 1f, 0f);
		}

		if(Application.loadedLevelName!="Level_Tutorial"){

			// Clearing both flags first makes each swipe move the car at most one lane.
			// CancelInvoke drops every pending Invoke on this component, so the timers restart
			// from this swipe: input unlocks after 0.25 s and counter resets after 0.35 s.
			if( Swiper2.SwipingRight) 
			{
				Swiper2.SwipingRight = false;
				Swiper2.SwipingLeft = false;
				CancelInvoke();
				Invoke("Swiper2WaitForTouch", 0.25f);
				Invoke("offSkidFunc",0.35f);


				// CarLane stays within -1 to 1. A swipe past the edge still restarts the timers
				// but leaves counter unchanged.
				if(CarLane == -1)
				{
					Lane_Changer.PlayMovingFromLeftToMiddle();
					CarLane = 0;
					counter++;
				}
				else if(CarLane == 0)
				{
					Lane_Changer.PlayMovingFromMiddleToRight();
					CarLane = 1;
					counter++;
				}
				else if(CarLane == 1)
				{
					// Car Already at right as boundry reached
				}
			}
			else if(Swiper2.SwipingLeft)
			{
				Swiper2.SwipingRight = false;
				Swiper2.SwipingLeft = false;
				CancelInvoke();
				Invoke("Swiper2WaitForTouch", 0.25f);
				Invoke("offSkidFunc",0.35f);

				if(CarLane == -1)
				{
					// Car Already at left as boundry reached
				}
				else if(CarLane == 0)
				{
					Lane_Changer.PlayMovingFromMiddleToLeft();
					CarLane = -1;
					counter++;
				}
				else if(CarLane == 1)
				{
					Lane_Changer.PlayMovingFromRightToMiddle();
					CarLane = 0;
					counter++;
				}
			}

		}
		else if(Application.loadedLevelName=="Level_Tutorial")
		{
			if( SwiperT.SwipingRight) 
			{
				SwiperT.SwipingRight = false;
				SwiperT.SwipingLeft = false;
				CancelInvoke();
				Invoke("Swiper2WaitForTouch", 0.25f);
				Invoke("offSkidFunc",0.35f);

				if(CarLane == -1)
				{
					Lane_Changer.PlayMovingFromLeftToMiddle();
					CarLane = 0;
					counter++;
				}
				else if(CarLane == 0)
				{
					Lane_Changer.PlayMovingFromMiddleToRight();
					CarLane = 1;
					counter++;
				}
				else if(CarLane == 1)
				{
					// Car Already at right as boundry reached
				}
			}
			else if(SwiperT.SwipingLeft)
			{
				SwiperT.SwipingRight = false;
				SwiperT.SwipingLeft = false;
				CancelInvoke();
				Invoke("Swiper2WaitForTouch", 0.25f);
				Invoke("offSkidFunc",0.35f);

				if(CarLane == -1)
				{
					// Car Already at left as boundry reached
				}
				else if(CarLane == 0)
				{
					Lane_Changer.PlayMovingFromMiddleToLeft();
					CarLane = -1;
					counter++;
				}
				else if(CarLane == 1)
				{
					Lane_Changer.PlayMovingFromRightToMiddle();
					CarLane = 0;
					counter++;
				}
			}
		}

		// Two lane changes within one 0.35 s window bring counter to 2 and show the marks 0.15 s
		// later. While counter is 0 they are hidden every frame.
		if (counter == 0) {
			OffSkidMark ();
		} else if (counter == 2) {
			Invoke ("onSkidMarks", 0.15f);
		}
	}

	void LateUpdate()
	{
	}

	void onSkidMarks()
	{
		ShowSkidMark ();
	}

	void ShowSkidMark()
	{
		straightSkidMarks.SetActive (true);
	}

	void OffSkidMark()
	{
		straightSkidMarks.SetActive (false);
	}

	void offSkidFunc()
	{
		counter = 0;
	}

	private void DisableAllPlayerCars()
	{
		PlayerCar1.SetActive(false);
		PlayerCar2.SetActive(false);
		PlayerCar3.SetActive(false);
		PlayerCar4.SetActive(false);
		PlayerCar5.SetActive(false);
	}

	private void ActivateAcquiredPlayerCar()
	{
		// Values 0 and 1 both show PlayerCar1, and 2 to 5 show the matching car. Any other value
		// leaves all five hidden, as DisableAllPlayerCars left them.
		if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 0)
		{
			PlayerCar1.SetActive(true);
			PlayerCar2.SetActive(false);
			PlayerCar3.SetActive(false);
			PlayerCar4.SetActive(false);
			PlayerCar5.SetActive(false);
			
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 1)
		{
			PlayerCar1.SetActive(true);
			PlayerCar2.SetActive(false);
			PlayerCar3.SetActive(false);
			PlayerCar4.SetActive(false);
			PlayerCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 2)
		{
			PlayerCar1.SetActive(false);
			PlayerCar2.SetActive(true);
			PlayerCar3.SetActive(false);
			PlayerCar4.SetActive(false);
			PlayerCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 3)
		{
			PlayerCar1.SetActive(false);
			PlayerCar2.SetActive(false);
			PlayerCar3.SetActive(true);
			PlayerCar4.SetActive(false);
			PlayerCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 4)
		{
			PlayerCar1.SetActive(false);
			PlayerCar2.SetActive(false);
			PlayerCar3.SetActive(false);
			PlayerCar4.SetActive(true);
			PlayerCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 5)
		{
			PlayerCar1.SetActive(false);
			PlayerCar2.SetActive(false);
			PlayerCar3.SetActive(false);
			PlayerCar4.SetActive(false);
			PlayerCar5.SetActive(true);
		}
	}

	/// <summary>
	/// Releases the lock SwipeCS sets after a sideways swipe, on whichever swiper the scene uses.
	/// Until then no further swipe is detected.
	/// </summary>
	private void Swiper2WaitForTouch()
	{
		if(Application.loadedLevelName != "Level_Tutorial"){
			Swiper2.wait_for_touch_again = false;
		}
		else if(Application.loadedLevelName=="Level_Tutorial")
		{
			SwiperT.wait_for_touch_again = false;
		}
	}
}
