using UnityEngine;
using UnityEngine.UI;


public class loading2 : MonoBehaviour 
{
	AsyncOperation loading_obj; //this is the functions fromthe unity engine for loadign scenes 
	public GameObject Bars;
	
	public bool Testing;
	public   string levelName="TypeMissionNameHere";//you have to put the missionname here ot the mission you are starting 





	

	
	public  Text LoadinText;
	public  Image LoadingImage;
	
	public  float Delay=3;

	public  float XScaleValue = 1f, YScaleValue = 1f, ZScaleValue = 1f;

	
	// Use this for initialization
	void Start () 
	{	
		Invoke("start_game",Delay);//this is the funcitonn that starts the loading and bar animation
		// The bars appear one second before loading begins. With the default Delay of 3 that is at
		// 2s, with loading at 3s.
		Invoke("act",Delay - 1);//this is the funcitonn that shows the bars
	}

	public void act()
	{
		Bars.SetActive (true);
	}



	
	public void start_game()
	{
		loading_obj= Application.LoadLevelAsync(levelName);//this is the actualy loading function , it takes the level name as its function 
	}
	void Update()
	{
		
		if(loading_obj!=null)
		{
			if (!loading_obj.isDone)
			{
				print(loading_obj.progress * 100);
				LoadingImage.fillAmount = loading_obj.progress;//loading bar mechanics
			}
			else
			{
				// Clearing the reference stops this Update from polling a finished load.
				loading_obj = null;
			}
		}
	}

	
}
