/*
 * Plays the named clip on this object's Animation component animPlayTime seconds after
 * PlayJerkAnimm is called.
 */
using UnityEngine;

public class PlayJerkAnim : MonoBehaviour {

    public string animationName = "ABC";

    public float animPlayTime = 1.0f;

	void Start () {
	
	}

    public void PlayJerkAnimm()
    {
        Invoke("PlayJerkAn", animPlayTime);
    }
	
	public void PlayJerkAn()
    {
        GetComponent<Animation>().Play(animationName);
    }
}
