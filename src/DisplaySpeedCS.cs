using UnityEngine;
using UnityEngine.UI;

public class DisplaySpeedCS : MonoBehaviour
{
	public hoMove ParentIMove;
	public Text MyText;
	float temp;
	public float Mutiplier = 2;
	// Use this for initialization
	void Start ()
	{
		temp = 150;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Display is capped on the scaled value, so it never reads above 380.
		if (Mutiplier * ParentIMove.speed > 380) {
			MyText.text = "380MPH";
			
		} else {
			// Shows speed times Mutiplier; speed 100 with Mutiplier 2 reads "200MPH".
			MyText.text = (int)(Mutiplier * ParentIMove.speed) + "MPH";
		}
	}



}
