using UnityEngine;

public class DestroyOnLevelFail : MonoBehaviour
{

	
	public Game_Manager_CS GMCS;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Removes this object as soon as the level-failed screen is up.
		if (GMCS.Level_Failed_Screen == true) {
			Destroy (gameObject);
		}
	}
}
