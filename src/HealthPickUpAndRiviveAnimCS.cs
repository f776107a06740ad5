/*
 * Tints MyImage each frame from PlayerPrefs flags. While a revive is active it blinks fast, while
 * LOW_HEALTH is 1 it blinks slowly, and otherwise it shows NormalColor. Blinking steps AlphaValue
 * once per frame between MinAlphaValue and MaxAlphaValue on a 0 to 255 scale, then writes it into
 * FaintColor's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPickUpAndRiviveAnimCS : MonoBehaviour 
{

	public Image MyImage;
	public Color NormalColor;
	public Color FaintColor;
	float AlphaValue;
	
	public float MinAlphaValue = 50f;
	public float MaxAlphaValue = 200f;
	public float BlinkingSpeedLight = 5f;
	public float BlinkingSpeedDark = 5f;

	public bool reducing = false ;
	public bool Revive = false;
	public bool LowHealth = false;

	private bool Delay = false;
	// Use this for initialization
	void Start ()
	{
		// Starting just above the maximum makes the first blinking frame switch to reducing.
		// LOW_HEALTH is reset to 0 on each start.
		AlphaValue = MaxAlphaValue+1;
	
		PlayerPrefs.SetInt ("LOW_HEALTH", 0);
	}
	public void DelayFalse () 
	{
		Delay = false;
	}
	
	public void ReviveFalse () 
	{
		Revive = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// While REVIVED_NOW stays 1, Delay allows a re-arm at most every 0.2 s, and each re-arm
		// schedules ReviveFalse for 1.5 s later.
		if(PlayerPrefs.GetInt("REVIVED_NOW",0)==1 && Delay == false)
		{
			print("Heal");
			Delay=true;
			Invoke("DelayFalse" , 0.2f);

			Revive = true;
			Invoke("ReviveFalse" , 1.5f);
		}
		
		if(PlayerPrefs.GetInt("LOW_HEALTH",0)==0)
		{
			LowHealth=false;
		}
		else if (PlayerPrefs.GetInt("LOW_HEALTH",0)==1)
		{
			LowHealth=true;
		}


		if (Revive == true)
		{
			BlinkingSpeedLight = 30;
			BlinkingSpeedDark = 60;
			// Steps are not clamped. From 201, going down by 30 reaches 51 and then 21, below the
			// minimum of 50, before turning and rising by 60.
			if(reducing == false && AlphaValue >= MaxAlphaValue){
				reducing = true;
			}
			else if(reducing == true && AlphaValue <= MinAlphaValue){
				reducing = false;
			}
			
			
			if (reducing == true)
			{
				AlphaValue -= BlinkingSpeedLight;
				
			}
			else if (reducing == false)
			{
				AlphaValue += BlinkingSpeedDark;
				
			}
			FaintColor.a = AlphaValue / 255f;
			MyImage.color = FaintColor;
		}
		else if (LowHealth == true)
		{
			BlinkingSpeedLight = 10;
			BlinkingSpeedDark = 10;
			if(reducing == false && AlphaValue >= MaxAlphaValue){
				reducing = true;
			}
			else if(reducing == true && AlphaValue <= MinAlphaValue){
				reducing = false;
			}
			
			
			if (reducing == true)
			{
				AlphaValue -= BlinkingSpeedLight;
				
			}
			else if (reducing == false)
			{
				AlphaValue += BlinkingSpeedDark;
				
			}
			FaintColor.a = AlphaValue / 255f;
			MyImage.color = FaintColor;
		}
		else
		{
			MyImage.color = NormalColor;
		}
	}
}
