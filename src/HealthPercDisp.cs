using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows remaining health as a whole percentage of MaxCarHitValue.
/// </summary>
public class HealthPercDisp : MonoBehaviour
{
	public Text HealtText;

	public CollisionDetectorCS CDCS;
	
	float temp, temp2,temp3;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		temp = CDCS.MaxCarHitValue - CDCS.CarHitValue;
		// Example: max 200 and hit value 50 give 150/200*100 = 75%. A max of zero would produce a
		// non-number result.
		temp2 = (temp / CDCS.MaxCarHitValue)*100;
		temp3 = Mathf.RoundToInt(temp2);
		
		HealtText.text = "" + temp3 + "%";
	}
}
