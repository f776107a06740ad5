using UnityEngine;

/// <summary>
/// Plays the rival mesh's hit animation, its Animation's default clip, once each time Test is set.
/// </summary>
public class OppCarHitAnim : MonoBehaviour
{
	public bool Test;

	void Update ()
	{
		if (Test)
		{
			Test = false;
			GetComponent<Animation> ().Play ();
		}
	}
}
