/*
 * Sets the engine audio's volume and pitch every frame. Volume follows the pause, tutorial, sound
 * and slow-effect flags in PlayerPrefs. Pitch maps the speed of the hoMove on the same GameObject
 * into the pitch range and divides it by val. DecreasePitch periodically raises val to 1.1, and
 * play_engine_sound eases it back to 1.
 */
using UnityEngine;

public class PlayerCarSoundManagerCS : MonoBehaviour 
{
	public AudioSource 		CarSound;

	public float			MaxVolume = 1f, CarMinSpeed = 100f, CarMaxSpeed = 200f, CarSoundMinPitch = 0.5f, CarSoundMaxPitch = 1.5f, val = 1f;

	void Start () 
	{
		CheckAndPlay();

		Invoke("DecreasePitch", 5);

	}

	void Update () 
	{
		CheckAndPlay();

		play_engine_sound();
	}

	void DecreasePitch()
	{
		val = 1.1f;

		// Range(1,6) on ints returns 1 to 5, so each dip schedules the next one 3.5 to 5.5 s
		// later.
		switch(Random.Range(1,6))
		{
		case 1:Invoke("DecreasePitch", 5);
			break;
		case 2:Invoke("DecreasePitch", 4.5f);
			break;
		case 3:Invoke("DecreasePitch", 4f);
			break;
		case 4:Invoke("DecreasePitch", 5.5f);
			break;
		case 5:Invoke("DecreasePitch", 3.5f);
			break;
		}
	}

	void play_engine_sound()
	{
		// The map is linear and unclamped. With the defaults, speed 150 gives pitch 1.0, or about
		// 0.91 while val is 1.1; speeds below CarMinSpeed fall under CarSoundMinPitch.
		CarSound.pitch = (CarSoundMinPitch + (CarSoundMaxPitch - CarSoundMinPitch) * ((gameObject.GetComponent<hoMove>().speed - CarMinSpeed) / (CarMaxSpeed - CarMinSpeed))) / val;

		// When Soung Velocity Compared to Car Velocity is Low Make Pitch Slow So after starting Car Starts at Right smoothly

		if(val > 1)
		{
			// At 0.001 per frame, val returns from 1.1 to 1 in about 100 frames.
			val -= 0.001f;
		}
	}

	void CheckAndPlay()
	{
		if(Application.loadedLevelName == "Level_Tutorial" && Time.timeScale == 0)
		{
			CarSound.volume = 0f;
		}
		else if(Application.loadedLevelName == "Level_Tutorial" && PlayerPrefs.GetInt ("IS_PAUSED", 0) == 1)
		{
			CarSound.volume = 0f;
		}

		else if(PlayerPrefs.GetInt("SOUND", 0) == 1 && PlayerPrefs.GetInt("Showing_TUTORAIL", 0) == 1 && Time.timeScale == 0)
		{
			CarSound.volume = 0f;
		}
		else if(PlayerPrefs.GetInt("SOUND", 0) == 1 && PlayerPrefs.GetInt ("IS_PAUSED", 0) == 0)
		{
			if(PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
			{
				CarSound.volume= MaxVolume;
			}
			else if(PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 1)
			{
				CarSound.volume = MaxVolume / 3f;
			}
		} else {
			CarSound.volume = 0f;
		}
	}
}
