using UnityEngine;

/// <summary>
/// Scales the dust particle size with the player's speed each frame.
/// </summary>
public class DustIntensityManager : MonoBehaviour {

	public ParticleSystem PS;
	public hoMove PlayerHomove;
	// Use this for initialization
	void Start () {
		// Overwrites any Inspector value, so the ParticleSystem must be on this object.
		PS = gameObject.GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Size grows linearly at speed/50, so 50 gives 1, and it is capped at 2 from speed 100
		// upward.
		if (PlayerHomove.speed > 100) {
			PS.startSize = 2f;
		} else {
			PS.startSize = PlayerHomove.speed/50f;
		}
	}
}
