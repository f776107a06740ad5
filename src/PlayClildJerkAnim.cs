/*
 * Each time this object is enabled, it starts the delayed animation on the referenced
 * PlayJerkAnim.
 */
using UnityEngine;

public class PlayClildJerkAnim : MonoBehaviour {

	public PlayJerkAnim PJA;

	void OnEnable()
	{
        PJA.PlayJerkAnimm();
	}


	void Update () {
	
	}
}
