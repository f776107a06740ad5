/*
 * Turns the first touch into swipe commands while the level is running and the race is unfinished.
 * A drag, measured from its start point, counts as left or right past 1.5 × swape_distt sideways,
 * otherwise as up or down past 2 × swape_distt. Sideways swipes raise SwipingRight or SwipingLeft
 * for PlayerCarAI_CS and lock detection until it clears wait_for_touch_again. Up spends a boost
 * pickup and down a slow pickup, or either opens the in-app store when none remain. The
 * MOTION_BLUR and SLOW_EFFECT flags keep the two effects exclusive until ResumeGamePlay clears
 * them.
 */
using UnityEngine;

public class SwipeCS : MonoBehaviour 
{
	public float swape_distt;

	private Vector2 start_point;
	private Vector2 end_point;
	private Vector2 current_swipe_dir;
	private Vector2 current_swipe_dirY;

	private bool move;
	private float move_pos;
	private bool move_towards;

	public bool wait_for_touch_again;

	private string Status = "No Value";

	void Start () 
	{
		move = false;
		move_pos = 0f;
		wait_for_touch_again = false;
		// PlayerPrefs persist, so the effect flags are reset at scene start; a leftover value
		// would block new effects and the car's speed sync.
		PlayerPrefs.SetInt("MOTION_BLUR", 0);
		PlayerPrefs.SetInt("SLOW_EFFECT", 0);
		PlayerPrefs.SetInt("SLOW_AUDIO_ONCE", 0);
		PlayerPrefs.SetInt("BOOST_AUDIO_ONCE", 0);

		BlurrEffect.SetActive(false);
		SlowEffect.SetActive(false);
	}

	public bool SwipingRight, SwipingLeft;

	public MainCamAnimationPlayerCS		MCAPCS;
	public PlayerCarAI_CS				PCAICS;

	public GameObject					SlowEffectUI;
	public GameObject					BoostEffectUI;
	public GameObject 					BoostSheild;

	public Game_Manager_CS 				GMCS;

	public GameObject					BoostActivatedSound, SlowActivatedSound;

	public GameObject					SlowHand, BoostHand;

	public GameObject 					NoMoreSlowAudio, NoMoreBoostAudio;

	public GameObject 					SlowEffect, BlurrEffect;


	protected virtual void Update () 
	{
		if(PlayerPrefs.GetString("LEVEL_FAILED_REASON", "No Reason") == "No Reason" && PlayerPrefs.GetInt("RACE_COMPLETED", 0) == 0)
		{
			if(Input.touches.Length > 0)
			{
				Touch t = Input.GetTouch (0);
				if (t.phase == TouchPhase.Began)
				{
					start_point = new Vector2(t.position.x, t.position.y);
					current_swipe_dir = new Vector2 (0, 0);
				}
				else if(t.phase == TouchPhase.Moved)
				{
					end_point = new Vector2(t.position.x, t.position.y);
					current_swipe_dir = end_point - start_point;

					if(!wait_for_touch_again)
					{
						
						// Horizontal is tested first. With swape_distt 50, a drag of (80, 150)
						// passes 75 sideways and counts as right, even though it also passes the
						// 100 vertical threshold.
						if(end_point.x - start_point.x > 1.5f * swape_distt)
						{
							Status = "Right";
							move_right();
						}
						else if(end_point.x - start_point.x < 1.5f * -swape_distt)
						{
							Status = "Left";
							move_left();
						}
						else if (end_point.y - start_point.y > 2f * swape_distt) 
						{
							Status = "Up";
							// Blocked during the start-up animation and while either effect runs.
							// Up swipes don't set the lock, but MOTION_BLUR becomes 1 here, so
							// later frames of the same drag don't spend another pickup.
							if(PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) > 0 && PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
							{
								PlayerPrefs.SetInt("MOTION_BLUR", 1);
								PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS", PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) - 1);

								MCAPCS.PlayBoostAnim();
								BoostEffectUI.SetActive(true);
								BoostSheild.SetActive(true);
								if(PlayerPrefs.GetInt("SOUND", 0) == 1)
								{
									BoostActivatedSound.active = true;
								}

								PCAICS.BoostSpeed();

								BlurrEffect.SetActive(true);

								Invoke("ResumeGamePlay", 6f);
							}
							else if(PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) <= 0 && PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
							{
								GMCS.OpenInAppInGamePlay();

								// The out-of-boosts clip plays at most once per scene start,
								// because Start resets this flag.
								if(PlayerPrefs.GetInt("BOOST_AUDIO_ONCE", 0) == 0)
								{
									PlayerPrefs.SetInt("BOOST_AUDIO_ONCE", 1);

									if(PlayerPrefs.GetInt("SOUND", 0) == 1)
									{
										NoMoreBoostAudio.active = true;
									}
								}
							}
						}
						else if (end_point.y - start_point.y < 2f * -swape_distt) 
						{
							Status = "Down";
							if(PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) > 0 && PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
							{

								PlayerPrefs.SetInt("SLOW_EFFECT", 1);
								PlayerPrefs.SetInt("SLOW_PICKUP_NUMBERS", PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) - 1);
								MCAPCS.PlaySlowAnim();
								SlowEffectUI.SetActive(true);
								if(PlayerPrefs.GetInt("SOUND", 0) == 1)
								{
									SlowActivatedSound.active = true;
								}
								// Runs time at half speed. Invoke uses scaled time, so the 3 s
								// below last about 6 real seconds.
								Time.timeScale = 0.5f;

								SlowEffect.SetActive(true);

								Invoke("ResumeGamePlay", 3f);
							}
							else if(PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) <= 0 && PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
							{
								GMCS.OpenInAppInGamePlay();

								if(PlayerPrefs.GetInt("SLOW_AUDIO_ONCE", 0) == 0)
								{
									PlayerPrefs.SetInt("SLOW_AUDIO_ONCE", 1);

									if(PlayerPrefs.GetInt("SOUND", 0) == 1)
									{
										NoMoreSlowAudio.active = true;
									}
								}
							}
						}
					}
				}
				else if( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Canceled)
				{
					current_swipe_dir = new Vector2(0,0);
					Status = " ";
				}
			}
		}
	}

	public void ResumeGamePlay()
	{
		// Ends either effect. It restores the time scale and MaxSpeed and silences the activation
		// sounds. It also clears both flags so PlayerCarAI_CS resumes its speed sync and new
		// effects can start.
		Time.timeScale = 1;
		PCAICS.NormalSpeed();
		PlayerPrefs.SetInt("MOTION_BLUR", 0);
		PlayerPrefs.SetInt("SLOW_EFFECT", 0);
		BoostActivatedSound.active = false;
		SlowActivatedSound.active = false;

		BlurrEffect.SetActive(false);
		SlowEffect.SetActive(false);
	}

	/// <summary>
	/// Sets one direction and locks detection until PlayerCarAI_CS releases it, so a long drag
	/// yields only one lane change.
	/// </summary>
	private void move_left()
	{
		SwipingRight = false;
		SwipingLeft = true;

		wait_for_touch_again = true;
	}

	private void move_right()
	{
		SwipingRight = true;
		SwipingLeft = false;

		wait_for_touch_again = true;
	}

	void OnGUIs()
	{
		GUI.Label( new Rect (Screen.width * 0.25f,Screen.height * 0.3f , 200, 40) ,"Status :" + Status); 
		GUI.Label( new Rect (Screen.width * 0.25f,Screen.height * 0.4f, 200, 40) ,"wAITfORtOUCH :" + wait_for_touch_again);
	}
}
