/*
 * Snaps the scrollbar toward the nearest of five stops: 0, 0.25, 0.5, 0.75 and 1. Each frame it
 * closes a share of the gap equal to 5 × deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollManager : MonoBehaviour 
{
	public Scrollbar		SB;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		// The bands split between the stops, so 0.4 eases toward 0.5. A value of exactly 0 matches
		// no band and is left alone.
		if(SB.value > 0 && SB.value <= 0.125f)
		{
			SB.value = Mathf.Lerp(SB.value, 0, Time.deltaTime * 5);
		}
		else if(SB.value > 0.125f && SB.value <= 0.36f)
		{
			SB.value = Mathf.Lerp(SB.value, 0.25f, Time.deltaTime * 5);
		}
		else if(SB.value > 0.36f && SB.value <= 0.62f)
		{
			SB.value = Mathf.Lerp(SB.value, 0.5f, Time.deltaTime * 5);
		}
		else if(SB.value > 0.62f && SB.value <= 0.865f)
		{
			SB.value = Mathf.Lerp(SB.value, 0.75f, Time.deltaTime * 5);
		}
		else if(SB.value > 0.865f && SB.value <= 1)
		{
			SB.value = Mathf.Lerp(SB.value, 1, Time.deltaTime * 5);
		}
	}
}
