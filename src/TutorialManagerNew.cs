/*
 * Switches the tutorial among its play, pause and completion panels, keeping the three bool flags,
 * the IS_PAUSED preference and Time.timeScale in step. It also loads other scenes asynchronously
 * while showing a percentage. The Escape key toggles between play and pause but does nothing on
 * the completion panel. Update polls the load that LoadLevelAsyn started until it finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManagerNew : MonoBehaviour 
{
	public SwipeCS_Tutorial SCST;
	public GameObject PlayScreenObjects, PauseScreenObjects, TutorialCompleteObjects;

	public bool Play_Screen, Pause_Screen, Tutorial_Complete_Screen;

	void Start () 
	{
		ShowPlayScreenObjects();

		// Ads are hidden only when CAN_SHOW_ADS is 0, which is also its default.
		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) 
		{
			AdsManager.SharedObject().HideBanner();
			AdsManager.SharedObject().HideHeyzapInterstitial();
		}
	}

	void Update () 
	{

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Play_Screen) {
				ShowPauseScreenObjects ();
			} else if (Pause_Screen) {
				ShowPlayScreenObjects ();
			}
		}
		if (loading_obj != null) {
			if (!loading_obj.isDone) {
				// A progress of 0.45 shows "45%", and the cast truncates any fraction.
				LoadingText.text = string.Empty + (int)(loading_obj.progress * 100) + "%";

			} else {
				loading_obj = null;
			}
		}
	}

	public void ShowPlayScreenObjects()
	{
		// Checks run in order: motion blur gives full speed, else slow effect gives 0.5, else help
		// steps 1 to 3 freeze time, else 1.
		if (PlayerPrefs.GetInt ("MOTION_BLUR", 0) == 1) {
			Time.timeScale = 1;
		} else if (PlayerPrefs.GetInt ("SLOW_EFFECT", 0) == 1) {
			Time.timeScale = 0.5f;
		} else if (SCST.HelpNumber == 1 || SCST.HelpNumber == 2 || SCST.HelpNumber == 3) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1;
		}
		PlayerPrefs.SetInt ("IS_PAUSED", 0);
		Play_Screen = true;
		Pause_Screen = false;
		Tutorial_Complete_Screen = false;
		PlayScreenObjects.SetActive (true);
		PauseScreenObjects.SetActive (false);
		TutorialCompleteObjects.SetActive (false);	
	}
	
	public void ShowPauseScreenObjects()
	{
		Time.timeScale = 0;
		PlayerPrefs.SetInt ("IS_PAUSED", 1);
		Play_Screen = false;
		Pause_Screen = true;
		Tutorial_Complete_Screen = false;
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (true);
		TutorialCompleteObjects.SetActive (false);	
	}

	public void time0()
	{
		Time.timeScale = 0;
	}

	public void ShowTutorialCompleteObjects()
	{
		Time.timeScale = 1;
		// Time is set to 1 now and frozen by a zero-delay Invoke, which runs after this call
		// returns rather than inside it.
		Invoke ("time0", 0);
		PlayerPrefs.SetInt ("IS_PAUSED", 1);
		Play_Screen = false;
		Pause_Screen = false;
		Tutorial_Complete_Screen = true;
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (false);
		TutorialCompleteObjects.SetActive (true);	
	}

	public void LoadLevelAsyn(string name)
	{
		loading_obj = Application.LoadLevelAsync(name);
		LoadingObjects.active = true;

	}

	AsyncOperation loading_obj;
	public Text LoadingText;
	public GameObject LoadingObjects;
	
	public void LoadLevelSelectionScene()
	{
		LoadLevelAsyn ("LevelSelection");
	}
	public void LoadTutorialLevel()
	{
		LoadLevelAsyn("Level_Tutorial");
	}
	public void LoadLevel1()
	{
		LoadLevelAsyn("Level1");
	}

}
