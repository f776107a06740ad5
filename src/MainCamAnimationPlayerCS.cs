/*
 * Plays camera clips on this object's Animation component: a random intro at scene start, plus
 * boost, slow, lap-complete and race-complete clips that other scripts request. Start also raises
 * the Playing_Start_Up_Animation pref for three seconds. When SOUND is 1, it switches two
 * voice-line objects on and off on a timer.
 */
using UnityEngine;

public class MainCamAnimationPlayerCS : MonoBehaviour
{

    public GameObject GetReadyAudio;
    public GameObject LetsStartAudio;

    // Use this for initialization
    void Start()
    {
        PlayRandomAnimation();
        PlayerPrefs.SetInt("Playing_Start_Up_Animation", 1);
        Invoke("StartUpAnimComplete", 3f);

        // With sound on, GetReady is active from 0.3 s to 2.5 s and LetsStart from 2.3 s to 5 s,
        // so the two overlap for 0.2 s.
        if (PlayerPrefs.GetInt("SOUND", 0) == 1)
        {
            Invoke("PlayGetReadyAudio", 0.3f);
            Invoke("DisGetReadyAudio", 2.5f);
        }
        if (PlayerPrefs.GetInt("SOUND", 0) == 1)
        {
            Invoke("PlayLetsStartAudio", 2.3f);
            Invoke("DisLetsStartAudio", 5f);
        }
    }

    void DisGetReadyAudio()
    {
        GetReadyAudio.SetActive(false);
    }

    void PlayGetReadyAudio()
    {
        GetReadyAudio.SetActive(true);
    }

    void DisLetsStartAudio()
    {
        LetsStartAudio.SetActive(false);
    }

    void PlayLetsStartAudio()
    {
        LetsStartAudio.SetActive(true);
    }


    void StartUpAnimComplete()
    {
        PlayerPrefs.SetInt("Playing_Start_Up_Animation", 0);
    }



    // Update is called once per frame
    void Update()
    {

    }

    public void PlayBoostAnim()
    {
        // Speed is set back to 1 before each boost crossfade.
        GetComponent<Animation>()["CamAnimation12_BoostNew"].speed = 1f;
        GetComponent<Animation>().CrossFade("CamAnimation12_BoostNew", 0.01f);
    }

    public void PlaySlowAnim()
    {
        GetComponent<Animation>().CrossFade("CamAnimation9_Slow", 0.01f);
    }

    public void PlayLapCompleteAnim()
    {
     
        GetComponent<Animation>().CrossFade("CamAnimation10_Lap", 0.01f);
    }

    public void PlayRaceCompleteAnim()
    {
        
        print("race comp anim!");

        // Random.Range with int arguments excludes the upper bound, so this yields 1 or 2, and
        // each clip is picked half the time.
        switch (Random.Range(1, 3))
        {

            case 1:
                GetComponent<Animation>().CrossFade("CamAnimation17_RaceComplete", 0.01f);
                break;

            case 2:
                GetComponent<Animation>().CrossFade("CamAnimation18_RaceComplete2", 0.01f);
                break;


        }

    }

    public void PlayRandomAnimation()
    {
        // No intro clip plays when MOTION_BLUR or SLOW_EFFECT is non-zero. Range(1, 8) gives 1..7.
        // CamAnimation1 and CamAnimation5 each take two cases (a 2/7 chance each), and the other
        // three clips take 1/7 each.
        if (PlayerPrefs.GetInt("MOTION_BLUR", 0) == 0 && PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
        {
            switch (Random.Range(1, 8))
            {
                case 1:
                    GetComponent<Animation>().CrossFade("CamAnimation1", 0.01f);
                    break;
                case 2:
                    GetComponent<Animation>().CrossFade("CamAnimation1", 0.01f);
                    break;
                case 3:
                    GetComponent<Animation>().CrossFade("CamAnimation3", 0.01f);
                    break;
                case 4:
                    GetComponent<Animation>().CrossFade("CamAnimation5", 0.01f);
                    break;
                case 5:
                    GetComponent<Animation>().CrossFade("CamAnimation5", 0.01f);
                    break;
                case 6:
                    GetComponent<Animation>().CrossFade("CamAnimation6", 0.01f);
                    break;
                case 7:
                    GetComponent<Animation>().CrossFade("CamAnimation7", 0.01f);
                    break;
            }
        }
    }
}
