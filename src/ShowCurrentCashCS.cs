/*
 * Shows the CURRENT_CASH value from PlayerPrefs, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCurrentCashCS : MonoBehaviour 
{
	public Text 	CashText;
	void Start () 
	{
	
	}
	
	void Update () 
	{
		CashText.text = string.Empty + PlayerPrefs.GetInt("CURRENT_CASH", 0);
	}
}
