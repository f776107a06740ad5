using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows remaining health as a whole percentage of MaxCarHitValue.
/// </summary>
public class HealthPercDisp : MonoBehaviour
{
	public Text HealtText;

	public CollisionDetectorCS CDCS;
	
	float HealthLeft, HealthPerc,RoundedHealthPerc;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		HealthLeft = CDCS.MaxCarHitValue - CDCS.CarHitValue;
		// Example: max 200 and hit value 50 give 150/200*100 = 75%. A max of zero would produce a
		// non-number result.
		HealthPerc = (HealthLeft / CDCS.MaxCarHitValue)*100;
		RoundedHealthPerc = Mathf.RoundToInt(HealthPerc);
		
		HealtText.text = "" + RoundedHealthPerc + "%";
	}
}
