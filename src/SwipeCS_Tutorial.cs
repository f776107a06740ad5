using UnityEngine;

/// <summary>
/// The tutorial level's swipe reader: SwipeCS, with three help steps in turn, a lane change (1),
/// a boost (2) and a slow motion (3). Each stops time until its own swipe comes.
/// </summary>
public class SwipeCS_Tutorial : SwipeCS
{
	// The help step on screen, 0 while none is. TutorialManagerNew keeps time still on steps 1 to 3.
	public int HelpNumber;

	public GameObject					LaneHand;

	private int last_help;
	private Vector2 start_point;

	protected override void Update () 
	{
		// The next step comes up once the one before it is done and the car runs free.
		if(HelpNumber == 0 && last_help < 3 && PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("IS_PAUSED", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0 && !wait_for_touch_again)
		{
			HelpNumber = last_help + 1;
			Time.timeScale = 0;
			PlayerPrefs.SetInt("Showing_TUTORAIL", 1);
			HelpHand().SetActive(true);
		}

		if(Input.touches.Length > 0)
		{
			Touch t = Input.GetTouch (0);
			if (t.phase == TouchPhase.Began)
			{
				start_point = t.position;
			}
			else if(t.phase == TouchPhase.Moved && HelpNumber != 0)
			{
				// Read as SwipeCS reads it: sideways first, then up, then down.
				Vector2 swipe = t.position - start_point;
				int asked = swipe.x > 1.5f * swape_distt || swipe.x < 1.5f * -swape_distt ? 1 : swipe.y > 2f * swape_distt ? 2 : swipe.y < 2f * -swape_distt ? 3 : 0;
				if(asked != HelpNumber || PlayerPrefs.GetInt("IS_PAUSED", 0) == 1)
				{
					return;
				}
				HelpHand().SetActive(false);
				PlayerPrefs.SetInt("Showing_TUTORAIL", 0);
				last_help = HelpNumber;
				HelpNumber = 0;
				Time.timeScale = 1;
			}
		}
		// The step's own swipe then does what it does in any race.
		base.Update();
	}

	private GameObject HelpHand()
	{
		return HelpNumber == 1 ? LaneHand : HelpNumber == 2 ? BoostHand : SlowHand;
	}

	// The flag is saved, so leaving the tutorial during a step must not keep the next level's fuel still.
	void OnDisable()
	{
		PlayerPrefs.SetInt("Showing_TUTORAIL", 0);
	}
}
