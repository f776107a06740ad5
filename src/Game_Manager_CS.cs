/*
 * Runs the in-level screen flow. Each Show method sets exactly one of six screen flags, activates
 * only the matching object group, and sets Time.timeScale and the IS_PAUSED preference that
 * OpenInAppInGamePlay later checks. Update maps Escape to pause toggling and reports the progress
 * of a scene load started through LoadLevelAsyn. Ad calls reach the ad manager's shared object
 * only while CAN_SHOW_ADS reads 0, which is also its value when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Manager_CS : MonoBehaviour {

	public GameObject PlayScreenObjects;
	public GameObject PauseScreenObjects;
	public GameObject LevelCompleteObjects;
	public GameObject LevelFailedObjects;
	public GameObject ReviveObjects;
	public GameObject InAppObjects;

	/// <summary>
	/// These flags mirror which object group is active. Update's Escape handling reads them, so
	/// each Show method must set all six.
	/// </summary>
	public bool Play_Screen;
	public bool Pause_Screen;
	public bool Level_Complete_Screen;
	public bool Level_Failed_Screen;
	public bool Revive_Screen;
	public bool In_App_Screen;

	/// <summary>
	/// Load started by LoadLevelAsyn; null means no load is being tracked.
	/// </summary>
	AsyncOperation loading_obj;
	public Text LoadingText;
	public GameObject LoadingObjects;

	void Awake () {
		// Picks the rivals' pattern, 1 to 10, once before any of them starts.
		PlayerPrefs.SetInt ("CARS_PATTERN", Random.Range (1, 11));
	}

	// Use this for initialization
	void Start () {
		// Keeps the device screen from dimming or locking during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;



		// Starts on the play screen, which also fixes the initial time scale and hides ads.
		ShowPlayScreenObjects ();

		// The run's cash counter restarts at zero each time this scene starts.
		PlayerPrefs.SetInt ("CURRENT_CASH", 0);
	}
	
	// Update is called once per frame
	void Update () {

		// Escape toggles between play and pause and closes the in-app screen back to play. On the
		// complete, failed and revive screens it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Play_Screen){
				ShowPauseScreenObjects ();
			} else if (Pause_Screen){
				ShowPlayScreenObjects ();
			} else if (In_App_Screen) 
				ShowPlayScreenObjects ();
		}

		if (loading_obj != null) {
			if (!loading_obj.isDone) {
				// Progress runs from 0 to 1 and the cast truncates, so 0.456 shows "45%".
				LoadingText.text = string.Empty + (int)(loading_obj.progress * 100) + "%";
			} else {
				// Clearing the handle stops the polling once the load has finished.
				loading_obj = null;
			}
		}
	}

	public void ShowPlayScreenObjects ()
	{
		// MOTION_BLUR set to 1 takes priority and keeps normal speed. Only SLOW_EFFECT without it
		// halves time to 0.5.
		if (PlayerPrefs.GetInt ("MOTION_BLUR", 0) == 1) {
			Time.timeScale = 1;
		} else if (PlayerPrefs.GetInt ("SLOW_EFFECT", 0) == 1) {
			Time.timeScale = 0.5f;
		} else {
			Time.timeScale = 1;
		}
		// Marks play as unpaused, which OpenInAppInGamePlay requires before it opens the in-app
		// screen.
		PlayerPrefs.SetInt ("IS_PAUSED", 0);

		Play_Screen = true;
		Pause_Screen = false;
		Level_Complete_Screen = false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
	
		PlayScreenObjects.SetActive (true);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
		ReviveObjects.SetActive (false);
		InAppObjects.SetActive (false);

		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().HideBanner();
			AdsManager.SharedObject().HideHeyzapInterstitial();
			AdsManager.SharedObject().HideAdmobInterstitial();
		}
	}

	public void ShowPauseScreenObjects ()
	{
		// Zero time scale freezes physics and scaled-time Invoke calls, but Update still runs, so
		// Escape can leave the pause.
		Time.timeScale = 0;
		PlayerPrefs.SetInt ("IS_PAUSED", 1);

		Play_Screen = false;
		Pause_Screen = true;
		Level_Complete_Screen = false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
	
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (true);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
		ReviveObjects.SetActive (false);
		InAppObjects.SetActive (false);

		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().ShowBanner();
			AdsManager.SharedObject().ShowUnityADS();
		}
	}


	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed freeze on the result
	/// screens.
	/// </summary>
	void time0 ()
	{
		Time.timeScale = 0;
	}

	public void ShowLevelCompleteObjects ()
	{
		// Time runs at normal speed first so the five-second Invoke, which counts scaled time, can
		// elapse before time0 freezes the game.
		Time.timeScale = 1;
		Invoke ("time0", 5);
		PlayerPrefs.SetInt ("IS_PAUSED", 1);

		Play_Screen = false;
		Pause_Screen = false;
		Level_Complete_Screen = true;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
	
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (true);
		LevelFailedObjects.SetActive (false);
		ReviveObjects.SetActive (false);
		InAppObjects.SetActive (false);


		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().ShowBanner();
			AdsManager.SharedObject().ShowAdmobInterstitial();
		}
		// Finishing Level1 to Level4 writes 1 under the next level's IS_LEVELn_LOCKED key; for
		// example, Level2 writes IS_LEVEL3_LOCKED. Any other scene name, Level5 included, writes
		// nothing.
		if (Application.loadedLevelName == "Level1") {
			PlayerPrefs.SetInt ("IS_LEVEL2_LOCKED", 1);
		} else if (Application.loadedLevelName == "Level2") {
			PlayerPrefs.SetInt ("IS_LEVEL3_LOCKED", 1);
		} else if (Application.loadedLevelName == "Level3") {
			PlayerPrefs.SetInt ("IS_LEVEL4_LOCKED", 1);
		} else if (Application.loadedLevelName == "Level4") {
			PlayerPrefs.SetInt ("IS_LEVEL5_LOCKED", 1);
		} 
	}

	/// <summary>
	/// Uses the same timing as the complete screen: play continues for five seconds, then time0
	/// sets the time scale to 0.
	/// </summary>
	public void ShowLevelFailedObjects ()
	{
		Time.timeScale = 1;
		Invoke ("time0", 5);
		PlayerPrefs.SetInt ("IS_PAUSED", 1);

		Play_Screen = false;
		Pause_Screen = false;
		Level_Complete_Screen = false;
		Level_Failed_Screen = true;
		Revive_Screen = false;
		In_App_Screen = false;
	
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (true);
		ReviveObjects.SetActive (false);
		InAppObjects.SetActive (false);


		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().ShowBanner();
			AdsManager.SharedObject().ShowAdmobInterstitial();
		}
	}

	public void ShowReviveObjects ()
	{
		Time.timeScale = 0;
		PlayerPrefs.SetInt ("IS_PAUSED", 1);

		Play_Screen = false;
		Pause_Screen = false;
		Level_Complete_Screen = false;
		Level_Failed_Screen = false;
		Revive_Screen = true;
		In_App_Screen = false;
	
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
		ReviveObjects.SetActive (true);
		InAppObjects.SetActive (false);

		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().HideBanner();
			AdsManager.SharedObject().ShowAdmobInterstitial();
		}


	}

	public void OpenInAppInGamePlay ()
	{

		// Opens the in-app screen only while all four preferences are 0 or unset. It is ignored
		// during the start-up animation, the blur or slow effects, and on any screen that set
		// IS_PAUSED.
		if( PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0) == 0 && PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0 && PlayerPrefs.GetInt("IS_PAUSED", 0) == 0 ){
			ShowInAppObjects ();
		}
	}

	public void ShowInAppObjects ()
	{
		Time.timeScale = 0;
		PlayerPrefs.SetInt ("IS_PAUSED", 1);

		Play_Screen = false;
		Pause_Screen = false;
		Level_Complete_Screen = false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = true;
	
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
		ReviveObjects.SetActive (false);
		InAppObjects.SetActive (true);

		if(PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0){
			AdsManager.SharedObject().HideBanner();
			AdsManager.SharedObject().ShowAdmobInterstitial();
		}
	}

	public void LoadLevelAsyn(string name){
		// Loading starts at once; Update reads this handle each frame to fill LoadingText.
		loading_obj = Application.LoadLevelAsync (name);

		// Shows the loading overlay while Update writes progress into LoadingText.
		LoadingObjects.active = true;
	}

	/// <summary>
	/// These wrappers pass fixed scene names, which must match scenes in the build for the load to
	/// start.
	/// </summary>
	public void LoadLevelSelectionScene ()
	{
		LoadLevelAsyn ("LevelSelection");
	}
	
	public void LoadMenuScene ()
	{
		LoadLevelAsyn ("Menu");
	}

	public void LoadLevel1 ()
	{
		LoadLevelAsyn ("Level1");
	}
	
	public void LoadLevel2 ()
	{
		LoadLevelAsyn ("Level2");
	}
	
	public void LoadLevel3 ()
	{
		LoadLevelAsyn ("Level3");
	}
	
	public void LoadLevel4 ()
	{
		LoadLevelAsyn ("Level4");
	}

	public void LoadLevel5 ()
	{
		LoadLevelAsyn ("Level5");
	}
}
