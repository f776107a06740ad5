using UnityEngine;

public class distanceMeasure : MonoBehaviour {

	// Use this for initialization
	void Start () {
		lastPosition = transform.position;
	}
	float distanceTravelled;
	private Vector3 lastPosition;
	// Update is called once per frame
	void Update () {

		// Adds the straight-line distance moved since the last frame. The very first frame adds
		// zero.
		distanceTravelled +=Vector3.Distance (transform.position, lastPosition);
		lastPosition = transform.position;
		
		print ("Total Distance... " + distanceTravelled);

	}
}
