/*
 * Loads the scene named by SceneName once, LoadingDelay seconds after this object starts.
 */
using UnityEngine;

public class MenuLoaderAfterSplash : MonoBehaviour {
	public string SceneName="Enter Scene Name Here!";
	public float LoadingDelay=1f;

	// Use this for initialization
	void Start () {
		Invoke("LM",LoadingDelay);	
	}

	void LM()
	{
		Application.LoadLevel(SceneName);
	}
}
