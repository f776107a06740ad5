using UnityEngine;

public class DestroyOnFuelEndedCS : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Polls the saved fail reason each frame and removes this object once fuel has run out.
		if (PlayerPrefs.GetString ("LEVEL_FAILED_REASON", "No Reason")=="Fuel Ended") {
			Destroy (gameObject);
		}
	}
}
