/*
 * Uses the fillAmount (0 to 1) of the Image on this GameObject as the fuel level. It drains over
 * time outside the tutorial and is shown as a whole percentage. Running dry sets the "Fuel Ended"
 * reason and opens the level-failed screen 3 s later. Setting REFILL adds one 0.1 top-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerFuelManagerCS : MonoBehaviour 
{
	public RectTransform 	FuelBarImg;

	public float			FuelConsumtionSpeed = 0.05f;

	private bool			Once;

	public bool				REFILL;

	public Game_Manager_CS	GMCS;

	public Text				FuelPercText;

	void Start () 
	{
		
	}

	void Update () 
	{
		FuelPercText.text = string.Empty + (int)(gameObject.GetComponent<Image>().fillAmount * 100) + "%";

		if(!REFILL)
		{
			if(gameObject.GetComponent<Image>().fillAmount >= 0.000001f)
			{

				if(PlayerPrefs.GetInt("Showing_TUTORAIL", 0) == 0)
				{
					// The rate is per second, so the default 0.05 empties a full tank in 20 s.
					gameObject.GetComponent<Image>().fillAmount -= FuelConsumtionSpeed * Time.deltaTime;
				}

			}
			else if(!Once)
			{
				Once = true;
				print ("Fuel Ended GameOver");
	            Invoke("ShowLevelFailBox", 3f);

				if(PlayerPrefs.GetString("LEVEL_FAILED_REASON", "No Reason") == "No Reason")
				{
					PlayerPrefs.SetString("LEVEL_FAILED_REASON", "Fuel Ended");
				}
			}
		}
		else
		{
			REFILL = false;
			// REFILL is a one-frame request. It adds 0.1, or caps the level at 1 when above 0.9,
			// so 0.95 becomes 1.
			if(gameObject.GetComponent<Image>().fillAmount <= 0.9f)
			{
				gameObject.GetComponent<Image>().fillAmount += 0.1f;
			}
			else if(gameObject.GetComponent<Image>().fillAmount <= 1 && gameObject.GetComponent<Image>().fillAmount > 0.9f)
			{
				gameObject.GetComponent<Image>().fillAmount = 1;
			}
		}
	}

	void ShowLevelFailBox()
	{
		// Skipped if the race finished during the 3 s delay.
		if(PlayerPrefs.GetInt("RACE_COMPLETED", 0) != 1)
		{
			GMCS.ShowLevelFailedObjects();

			if(PlayerPrefs.GetString("LEVEL_FAILED_REASON", "No Reason") == "No Reason")
			{
				PlayerPrefs.SetString("LEVEL_FAILED_REASON", "Fuel Ended");
			}
		}
	}
}
