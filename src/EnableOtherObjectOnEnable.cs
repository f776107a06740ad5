using UnityEngine;

/// <summary>
/// Mirrors this object's active state onto ObjectToEnable, switching it on after DelayTime and off
/// again when this one is disabled.
/// </summary>
public class EnableOtherObjectOnEnable : MonoBehaviour {
	public GameObject ObjectToEnable;
	public float DelayTime = 1f;

	void OnEnable () {
		// Delay is in scaled time, so with timeScale at 0 the object never appears.
		Invoke ("EnObject", DelayTime);
	}

	void EnObject ()
	{
		ObjectToEnable.SetActive (true);
	}

	void OnDisable ()
	{
		// An enable still waiting from a quick on-off is cancelled, so it cannot fire after this
		// disable.
		CancelInvoke ("EnObject");
		Invoke ("DisObject", 0f);
	}

	void DisObject ()
	{
		ObjectToEnable.SetActive (false);
	}

}
