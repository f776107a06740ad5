/*
 * Counts the player's laps from the distance between PlayerCar and this object, and shows the
 * count as "current/final" text. A crossing counts when the car comes within 7 units. Can_Ccheck
 * then blocks further counts until the car is more than 20 units away. When CurrentLap reaches
 * FinalLap + 1, the race ends: RACE_COMPLETED is written and the camera plays its race-complete
 * clip. Five seconds later the completion objects are shown through TMN in the Level_Tutorial
 * scene, or through GMCS with FireWorks switched on elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class LapCountManagerCS : MonoBehaviour {

    public Transform PlayerCar;
    public Game_Manager_CS GMCS;

    public bool Can_Ccheck;

    private bool once1;

    public int CurrentLap;

    public bool CanShowFireWorks;

    public GameObject FireWorks;

    public Text LApTExt;

    public MainCamAnimationPlayerCS MCAPCS;

    public int FinalLap = 1;

    public GameObject LapCompleteAudio;

    public GameObject FinalLapAudio;

    public bool CanPlaySound = true;


    public TutorialManagerNew  TMN;

	// Use this for initialization
	void Start () {
        CCT();
        // PlayerPrefs outlive the scene, so both race flags are reset at the start of every race.
        PlayerPrefs.SetInt("RACE_COMPLETED", 0);
        PlayerPrefs.SetInt("FINAL_LAP", 0);
	}

    void CCT()
    {
        Can_Ccheck = true;
    }

    void OnTutorialComplete()
    {
        PlayerPrefs.SetInt("RACE_COMPLETED", 1);
        MCAPCS.PlayRaceCompleteAnim();
        Invoke("ShowTutorialCompleteBox", 5f);
    }

    void OnLevelComplete()
    {
        PlayerPrefs.SetInt("RACE_COMPLETED", 1);
        MCAPCS.PlayRaceCompleteAnim();
        Invoke("ShowLevelCompleteBox",5f);
        FireWorks.active = true;
    }


    void ShowTutorialCompleteBox()
    {
        TMN.ShowTutorialCompleteObjects();
    }
    
    void ShowLevelCompleteBox()
    {
        GMCS.ShowLevelCompleteObjects();
    }
    void PlayFinalLapAudio()
    {
        if (PlayerPrefs.GetInt("SOUND", 0) == 1 && CanPlaySound)
        {
            FinalLapAudio.SetActive(true);
        }
    }

	// Update is called once per frame
    void Update()
    {
        // Past the finish CurrentLap is FinalLap + 1, so the text is clamped: with FinalLap 3 it
        // stays "3/3" rather than "4/3".
        if (CurrentLap <= FinalLap)
        {
            LApTExt.text = CurrentLap + "/" + FinalLap;
        }
        else
        {
            LApTExt.text = FinalLap + "/" + FinalLap;
        }
        
        if (CanShowFireWorks)
        {
            if (!once1)
            {
                // once1 makes completion fire a single time, and it also needs CanShowFireWorks
                // set. With FinalLap 1 the second crossing (CurrentLap 2) ends the race.
                if (CurrentLap == FinalLap + 1)
                {
                    once1 = true;
                    
                    if (Application.loadedLevelName != "Level_Tutorial")
                    {
                        Invoke("OnLevelComplete",0f);
                    }
                    else if (Application.loadedLevelName == "Level_Tutorial")
                    {
                        Invoke("OnTutorialComplete", 0f);
                    }


                }
            }

        }
        if (CurrentLap == FinalLap)
        {
            PlayerPrefs.SetInt("FINAL_LAP", 1);
        }
        if (Vector3.Distance(transform.position, PlayerCar.position) <= 7f)
        {
            if (Can_Ccheck)
            {
                Can_Ccheck = false;
                CurrentLap++;
                print("LAp++");
                // The first crossing only moves the lap from 0 to 1, so lap-complete feedback
                // starts from the second crossing.
                if (CurrentLap != 1 &&  CurrentLap <= FinalLap)
                {
                    if (PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
                    {
                        MCAPCS.PlayLapCompleteAnim();
                    }

                }

                if (CurrentLap != 1 && CurrentLap <= FinalLap)
                {
                    if (PlayerPrefs.GetInt("SOUND", 0) == 1 && CanPlaySound)
                    {
                        LapCompleteAudio.SetActive(true);
                    }

                }



                if (CurrentLap == FinalLap)
                {
                    Invoke("PlayFinalLapAudio", 1.5f);
                }


            }
        }
        else
        {

            if (Vector3.Distance(transform.position, PlayerCar.position) > 20.0f)
            {
                CCT();
            }
        }
    }
}
