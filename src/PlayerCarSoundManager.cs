using UnityEngine;


/// <summary>
/// Engine pitch follows hoMove speed, and volume follows the sound, tutorial, pause and slow-motion
/// flags stored in PlayerPrefs.
/// </summary>
public class PlayerCarSoundManager : MonoBehaviour {

	public float MaxVolume = 1;
	public AudioSource CarSound;
	public float CarMinSpeed = 100;
	public float CarMaxSpeed = 200;
	public float CarSoundMinPitch = 0.5f;
	public float CarSoundMaxPitch = 1.5f;

	public float val = 1;

	// Use this for initialization
	void Start () {
		CheckAndPlay ();
		// Starts a self-rescheduling loop. It calls itself every 3.5 to 5.5 seconds for as long as
		// the component lives.
		Invoke ("DecreasePitch", 5);
	}

	void DecreasePitch()
	{
        // Sets val to 1.1, which divides the pitch and so drops it about 9%. play_engine_sound
        // then lowers val by 0.001 per frame, so it takes about 100 frames to return to 1.
        val = 1.1f;

		// Random.Range with ints excludes the maximum, so this picks 1 to 5 and every case is
		// covered.
		switch (Random.Range (1, 6))
		{
		case 1:
			Invoke("DecreasePitch", 5);
			break;
		case 2:
			Invoke("DecreasePitch", 4.5f);
			break;
		case 3:
			Invoke("DecreasePitch", 4);
			break;
		case 4:
			Invoke("DecreasePitch", 5.5f);
			break;
		case 5:
			Invoke("DecreasePitch", 3.5f);
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		CheckAndPlay ();
		play_engine_sound ();
	}

	void play_engine_sound()
	{
        // Maps speed linearly onto the pitch range, with no clamp. With the defaults, a speed of
        // 150 gives 0.5 + 1.0 × 0.5 = 1.0, and a speed above 200 pushes the pitch past 1.5.
        // CarMaxSpeed must differ from CarMinSpeed, or the division fails.
        CarSound.pitch = (CarSoundMinPitch + ((CarSoundMaxPitch - CarSoundMinPitch) * ((gameObject.GetComponent<hoMove>().speed - CarMinSpeed) / (CarMaxSpeed - CarMinSpeed)))) / val;
		if (val > 1)
		{
            val -= 0.001f;
		}
	}

	void CheckAndPlay()
	{
        // Mutes the engine while the tutorial has frozen time. This is checked first because
        // IS_PAUSED may still be 0 in that case.
        if (PlayerPrefs.GetInt("SOUND", 0) == 1 && PlayerPrefs.GetInt("Showing_TUTORAIL", 0) == 1 && Time.timeScale == 0)
		{
			CarSound.volume = 0;
		}
        else if (PlayerPrefs.GetInt("SOUND", 0) == 1 && PlayerPrefs.GetInt("IS_PAUSED", 0) == 0)
		{
            if (PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 0)
			{
				CarSound.volume = MaxVolume;
			}
            else if (PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 1)
			{
				// During slow motion the engine plays at a third of full volume. Other SLOW_EFFECT
				// values leave the volume as it was.
				CarSound.volume = MaxVolume / 3;
			}
		}
		else 
		{
			CarSound.volume = 0;
		}
	}
}
