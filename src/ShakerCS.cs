using UnityEngine;

public class ShakerCS : MonoBehaviour 
{
	public Camera		camera;

	public Vector3		LocalPosition;

	public float 		shake = 1f, shakeAmount = 0.7f, decreaseFactor = 1.0f;

	Vector3				LocalEulerAngles;

	void Start () 
	{
		LocalEulerAngles = gameObject.transform.localEulerAngles;
	}

	/// <summary>
	/// Jitters the local position and rotation while shake is above zero, reducing shake by
	/// deltaTime times decreaseFactor.
	/// </summary>
	void Update () 
    {
		// Pausing ends any shake at once.
		if(PlayerPrefs.GetInt("IS_PAUSED", 0) == 1)
		{
			shake = 0;
		}

        if (shake > 0)
        {
            // Offsets add up while the shake lasts; once it has run out the else branch puts the
            // object back at LocalPosition and its starting rotation.
            gameObject.transform.localPosition += new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f)) * shakeAmount;
            gameObject.transform.localEulerAngles += new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f)) * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            gameObject.transform.localPosition = LocalPosition;
            gameObject.transform.localEulerAngles = LocalEulerAngles;
        }
    }
}
