/*
 * On start, plays two audio cues by switching their GameObjects on and off with timers when the
 * SOUND preference is 1. It crossfades to one randomly chosen camera clip. It also sets the
 * Playing_Start_Up_Animation preference to 1 for four seconds so that other code can read it.
 */
using UnityEngine;

//==========================================================================
// Plays a random start-up camera animation with timed audio cues
//==========================================================================
public class StartUpAnimationPlayer : MonoBehaviour 
{
	public GameObject GetReadyAudio, LetsStartAudio;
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
		PlayerPrefs.SetInt("Playing_Start_Up_Animation",0);
	}
	void Start () 
	{
		if (PlayerPrefs.GetInt("SOUND",0) == 1) {
			// Times in seconds: get-ready turns on at 0.3 and off at 2.5, and lets-start turns on
			// at 2.3 and off at 5, so both cues are active from 2.3 to 2.5.
			Invoke ("PlayGetReadyAudio", 0.3f);
			Invoke ("DisGetReadyAudio", 2.5f);
		}
		if (PlayerPrefs.GetInt("SOUND",0) == 1) {
			Invoke ("PlayLetsStartAudio", 2.3f);
			Invoke ("DisLetsStartAudio", 5f);
		}
		PlayRandomAnimation();
		PlayerPrefs.SetInt("Playing_Start_Up_Animation",1);
		Invoke("StartUpAnimComplete",4.0f);
	}
	void PlayRandomAnimation()
	{
		// The integer overload excludes the upper bound, so the result is 3 to 9 and one of seven
		// cases runs.
		switch (Random.Range (3, 10)) {
		case 3:
			GetComponent<Animation>().CrossFade("StartCamAnim3",0.01f);
			break;
		case 4:
			GetComponent<Animation>().CrossFade("StartCamAnim9",0.01f);
			break;
		case 5:
			GetComponent<Animation>().CrossFade("StartCamAnim10",0.01f);
			break;
		case 6:
			GetComponent<Animation>().CrossFade("StartCamAnim11",0.01f);
			break;
		case 7:
			GetComponent<Animation>().CrossFade("StartCamAnim12",0.01f);
			break;
		case 8:
			GetComponent<Animation>().CrossFade("StartCamAnim13",0.01f);
			break;
		case 9:
			GetComponent<Animation>().CrossFade("StartCamAnim15",0.01f);
			break;
		default:
			break;
		}	
	}
}
