/*
 * Runs the main menu and bike shop from saved PlayerPrefs values. It seeds first-run defaults and
 * switches among three panels: main, shop and quit. It shows one of four bikes with its stats,
 * lock text and a Next or Purchase button, and it handles the sound toggle, buying and scene
 * loading. The panel methods keep the Main_Objects, Shop_Objects and Quit_Objects flags in step
 * with the visible panel, so the Escape handler in Update knows where to go back to. EnableBike1
 * to EnableBike4 are the shared path for start-up, navigation and purchase. Each sets
 * CurrentActiveBike and, only for an owned bike, stores it under OPPONENT_CAR so the choice
 * persists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_Manager_Main_Menu_New : MonoBehaviour 
{

	public GameObject MainObjects, ShopObjects, QuitObjects;

	public Image SoundButtonImage;
	public Sprite SoundOnSprite, SoundOffSprite;

	/// <summary>
	/// These mirror which panel is showing: each panel method sets exactly one of them true, and
	/// DisableAll clears all three.
	/// </summary>
	public bool Main_Objects, Shop_Objects, Quit_Objects;

	
	public camRot CR;

	public  GameObject Bike1, Bike2, Bike3, Bike4;
	public  GameObject Bike1Stats, Bike2Stats, Bike3Stats, Bike4Stats;
	public  GameObject Bike2LockText, Bike3LockText, Bike4LockText;

	public  GameObject PurchaseButton;
	public  GameObject NextButton;
	public GameObject InsuffTextObj;

	/// <summary>
	/// This is the number, 1 to 4, of the bike on display, and only the EnableBike methods set it.
	/// It stays 0 until one of them runs; at 0, purchase prints an error and navigation changes no
	/// bike.
	/// </summary>
	public  int CurrentActiveBike;

	public GameObject BikeSwitchEffect1,BikeSwitchEffect2,BikeSwitchEffect3,BikeSwitchEffect4,BikeSwitchEffect5,BikeSwitchEffect6;
	public GameObject BikeSwitchEffectCube;
	/// <summary>
	/// Debounce flag for the arrow buttons: a click sets it and FalseDelay clears it 0.5 s later,
	/// so clicks in between are ignored.
	/// </summary>
	private bool delay=false;
	public AudioClip ButtonClickSound;
	public AudioClip SimpleButtonClickSound;

	public Text TotalCashText;

	void Awake ()
	{
		// Seeds defaults once per install, since FIRST_TIME_ONLY_1 is set to 1 here and later
		// launches skip this block. SOUND is written as 1 because every other read of it defaults
		// to 0, which the code treats as sound off.
		if ( PlayerPrefs.GetInt ("FIRST_TIME_ONLY_1", 0) == 0)
		{
			PlayerPrefs.SetInt ("FIRST_TIME_ONLY_1", 1);
			PlayerPrefs.SetInt ("BOOST_PICKUP_NUMBERS", 2);
			PlayerPrefs.SetInt ("SLOW_PICKUP_NUMBERS", 2);
			PlayerPrefs.SetInt ("SOUND", 1);
		}
	}
	

	void Start ()
	{

		// timeScale is global across scenes, so it is reset here in case an earlier scene left it
		// paused or slowed.
		Time.timeScale = 1;

		// Order matters: all panels are hidden before the main panel is scheduled, and all bikes
		// and stats are hidden before ShowAcquiredBike turns exactly one back on.
		DisableAll ();

		ShowMainObjects ();

		DisableAllBikes ();
		DisableAllBikesStats ();

		ShowAcquiredBike ();
		CheckSoundSprite(); //for sound on/off image on HUD
	}

	void Update ()
	{
		// Escape acts as Back: from the main panel it opens the quit panel, and from the shop or
		// quit panel it returns to main. Because ShowMainObjects defers SMO, the flags change only
		// when that scheduled call fires.
		if (Input.GetKeyDown ("escape"))
		{
			if (Main_Objects == true)
			{
				ShowQuitObjects();
			}
			else if (Shop_Objects == true)
			{
				ShowMainObjects ();
			}
			else if (Quit_Objects == true)
			{
				ShowMainObjects ();
			}
		}

		// Refreshed every frame so purchases and AddCash show at once; a missing TOTAL_CASH key
		// reads as $0.
		TotalCashText.text = "$" + PlayerPrefs.GetInt("TOTAL_CASH",0);
	}
		public  void shareBT() {
				
				// Passes a fixed title and store link to SocialNetworks.ShareURL.
				SocialNetworks.ShareURL("Formula1 car Epic Racing Quad bike Challenge", "https://play.google.com/store/apps/details?id=com.formula.one.car.quadbike.racing");
		}
			public void moreBT() {
				
					Application.OpenURL("https://play.google.com/store/apps/developer?id=BellalinGames");
			}

	public void AddCash()
	{
		// Adds 5000 to the saved total with no upper check; for example, 12000 becomes 17000.
		PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt("TOTAL_CASH",0)+5000);
	}

	public void CheckSoundSprite ()
	{
		// Only the values 1 and 0 are handled; any other stored value leaves the sprite as it was.
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1)
		{
			SoundButtonImage.sprite = SoundOnSprite;
		}
		else if (PlayerPrefs.GetInt ("SOUND", 0) == 0)
		{
			SoundButtonImage.sprite = SoundOffSprite;
		}
	}

	public void PlayButtonClickSound ()
	{
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1)
		{

			// Plays the clip at the main camera's position at volume 0.6, and only when SOUND is
			// 1.
			AudioSource.PlayClipAtPoint(ButtonClickSound, Camera.main.transform.position, 0.6f);
		}
	}
	public void PlaySimpleButtonClickSound ()
	{
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1)
		{

			AudioSource.PlayClipAtPoint(SimpleButtonClickSound, Camera.main.transform.position, 0.6f);
		}
	}

	public void DisableAllBikesStats ()
	{
		Bike1Stats.SetActive (false);
		Bike2Stats.SetActive (false);
		Bike3Stats.SetActive (false);
		Bike4Stats.SetActive (false);
	}

	/// <summary>
	/// Each ShowBikeNStats method activates one stats panel and hides the other three, so exactly
	/// one is visible afterwards.
	/// </summary>
	public void ShowBike1Stats()
	{
		
		Bike1Stats.SetActive (true);
		Bike2Stats.SetActive (false);
		Bike3Stats.SetActive (false);
		Bike4Stats.SetActive (false);
	}
	public void ShowBike2Stats()
	{
		
		Bike1Stats.SetActive (false);
		Bike2Stats.SetActive (true);
		Bike3Stats.SetActive (false);
		Bike4Stats.SetActive (false);
	}
	public void ShowBike3Stats()
	{
		
		Bike1Stats.SetActive (false);
		Bike2Stats.SetActive (false);
		Bike3Stats.SetActive (true);
		Bike4Stats.SetActive (false);
	}
	public void ShowBike4Stats()
	{
		
		Bike1Stats.SetActive (false);
		Bike2Stats.SetActive (false);
		Bike3Stats.SetActive (false);
		Bike4Stats.SetActive (true);
	}

	/// <summary>
	/// Bike 1 has no lock text, so only bikes 2 to 4 are toggled here and in the ShowBikeNLockText
	/// methods.
	/// </summary>
	public void DisableAllBikeLockText ()
	{
		Bike2LockText.SetActive (false);
		Bike3LockText.SetActive (false);
		Bike4LockText.SetActive (false);
	}

	public void ShowBike2LockText ()
	{
		Bike2LockText.SetActive (true);
		Bike3LockText.SetActive (false);
		Bike4LockText.SetActive (false);
	}
	public void ShowBike3LockText ()
	{
		Bike2LockText.SetActive (false);
		Bike3LockText.SetActive (true);
		Bike4LockText.SetActive (false);
	}
	public void ShowBike4LockText ()
	{
		Bike2LockText.SetActive (false);
		Bike3LockText.SetActive (false);
		Bike4LockText.SetActive (true);
	}

	public void QuitApplication ()
	{
		Application.Quit ();
	}

	public void OnSoundButtonClick ()
	{
		// Flips SOUND between 1 and 0 and updates the sprite in the same step; any other stored
		// value is left unchanged.
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1)
		{
			PlayerPrefs.SetInt("SOUND", 0);
			SoundButtonImage.sprite = SoundOffSprite;
		}
		else if (PlayerPrefs.GetInt ("SOUND", 0) == 0)
		{
			PlayerPrefs.SetInt("SOUND", 1);
			SoundButtonImage.sprite = SoundOnSprite;
		}
	}

	public void Next ()
	{
		// Schedules LoadLevelSelectionScene 0.5 s later instead of loading the scene at once.
		Invoke ("LoadLevelSelectionScene", 0.5f);

	}

	public void LoadLevelSelectionScene ()
	{
		Application.LoadLevel ("LevelSelection");
	}

	public void DisableAll ()
	{
		// Start calls this before scheduling the main panel, so nothing is visible until SMO runs.
		Main_Objects = false;
		Shop_Objects = false;
		Quit_Objects = false;

		MainObjects.SetActive (false);
		ShopObjects.SetActive (false);
		QuitObjects.SetActive (false);
	
	}

	public void ShowMainObjects ()
	{
		// Invoke with a 0 s delay hands SMO to Unity's invoke processing instead of running it
		// inline; ShowMainObjectsWithDelay does the same after 0.5 s.
		Invoke ("SMO", 0f);
	}
	public void ShowMainObjectsWithDelay ()
	{
		Invoke ("SMO", 0.5f);
	}

	public void SMO ()
	{
		Main_Objects = true;
		Shop_Objects = false;
		Quit_Objects = false;

		MainObjects.SetActive (true);
		ShopObjects.SetActive (false);
		QuitObjects.SetActive (false);

		// The shop is the only panel that sets CR.CanTouch to true; the main and quit panels set
		// it to false.
		CR.CanTouch = false;
	}
	

	public void ShowShop ()
	{
		// Opens the shop through Sp after 0.1 s.
		Invoke ("Sp", 0.1f);
	}
	private void Sp ()
	{

		Main_Objects = false;
		Shop_Objects = true;
		Quit_Objects = false;

		MainObjects.SetActive (false);
		ShopObjects.SetActive (true);
		QuitObjects.SetActive (false);

		CR.CanTouch = true;
	}

	private void ShowQuitObjects ()
	{
		Main_Objects = false;
		Shop_Objects = false;
		Quit_Objects = true;
		
		MainObjects.SetActive (false);
		ShopObjects.SetActive (false);
		QuitObjects.SetActive (true);

		CR.CanTouch = false;
	}

	public void OnPurchaseButtonClick ()
	{
		
		// Price and key depend on the bike shown: 15000, 50000 or 100000 for bikes 2, 3 and 4.
		// Bike 1 and the unset value 0 only print an error. For example, with 20000 cash, buying
		// bike 2 leaves 5000 and writes 1 under IS_BIKE2_LOCKED, which EnableBike2 reads as owned.
		// It then calls EnableBike2, so Next replaces Purchase.
		switch (CurrentActiveBike)
		{
		case 0:
			print ("Error");
			break;
		case 1:
			print ("Error");
			break;
		case 2:
			print ("purchase bike2");

			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 15000)
			{
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 15000);
				PlayerPrefs.SetInt("IS_BIKE2_LOCKED", 1);
				EnableBike2 ();
			}
			else
			{
				print ("insufficient cash");
				// Turning the message off and then on again re-runs its enable, so it appears
				// again even when it is already showing.
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive (true);
			}
			break;
		case 3:
			print ("purchase bike3");
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 50000)
			{
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 50000);
				PlayerPrefs.SetInt("IS_BIKE3_LOCKED", 1);
				EnableBike3 ();
			}
			else
			{
				print ("insufficient cash");
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive (true);
			}
			break;
		case 4:
			print ("purchase bike4");
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 100000)
			{
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 100000);
				PlayerPrefs.SetInt("IS_BIKE4_LOCKED", 1);
				EnableBike4 ();
			}
			else
			{
				print ("insufficient cash");
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive (true);
			}
			break;
		}

	}
	
	public void DisableAllBikes()
	{
		Bike1.SetActive (false);
		Bike2.SetActive (false);
		Bike3.SetActive (false);
		Bike4.SetActive (false);
	}

	public void ShowAcquiredBike ()
	{
		// Restores the saved choice: 0 (no choice yet) and 1 both show bike 1. A value outside 0
		// to 4 enables nothing and leaves CurrentActiveBike as it was.
		switch (PlayerPrefs.GetInt ("OPPONENT_CAR", 0))
		{
		case 0:
			EnableBike1 ();
			break;
		case 1:
			EnableBike1 ();
			break;
		case 2:
			EnableBike2 ();
			break;
		case 3:
			EnableBike3();
			break;
		case 4:
			EnableBike4 ();
			break;
		}
	}
	private void FalseDelay ()
	{
		delay = false;
	}

	/// <summary>
	/// Cycles forward through the bikes, wrapping from 4 to 1. The target is shown even when it is
	/// locked, because its EnableBike method then offers Purchase instead of Next.
	/// </summary>
	public void OnRightNavigatonButtonClicked ()
	{
		if(delay == false)
		{
			delay = true;
			Invoke("FalseDelay" , 0.5f);
			switch (CurrentActiveBike)
			{
			case 1:
				EnableBike2 ();
				break;
			case 2:
				EnableBike3 ();
				break;
			case 3:
				EnableBike4 ();
				break;
			case 4:
				EnableBike1 ();
				break;
			}
			//	//////////////////Particle Effect//////////////

			switch (Random.Range(1,7))
			{
			// Random.Range with int arguments excludes the upper bound, so the switch receives 1
			// to 6. One of the six effects is spawned at the cube's position, with no rotation, on
			// every accepted click.
			case 1:
				Instantiate(BikeSwitchEffect1 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 2:
				Instantiate(BikeSwitchEffect2 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 3:
				Instantiate(BikeSwitchEffect3 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 4:
				Instantiate(BikeSwitchEffect4 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 5:
				Instantiate(BikeSwitchEffect5 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 6:
				Instantiate(BikeSwitchEffect6 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			}
		}
	}

	public void OnLeftNavigatonButtonClicked ()
	{
		if(delay == false)
		{
			delay = true;
			Invoke("FalseDelay" , 0.5f);
			// Mirror of the right button: 1 goes to 4, 2 to 1, and so on. A CurrentActiveBike of 0
			// matches no case, yet the effect below still spawns.
			switch (CurrentActiveBike)
			{
			case 1:
				EnableBike4 ();
				break;
			case 2:
				EnableBike1 ();
				break;
			case 3:
				EnableBike2 ();
				break;
			case 4:
				EnableBike3 ();
				break;
			}
			//	//////////////////Particle Effect//////////////
			
			switch (Random.Range(1,7))
			{
			case 1:
				Instantiate(BikeSwitchEffect1 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 2:
				Instantiate(BikeSwitchEffect2 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 3:
				Instantiate(BikeSwitchEffect3 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 4:
				Instantiate(BikeSwitchEffect4 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 5:
				Instantiate(BikeSwitchEffect5 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			case 6:
				Instantiate(BikeSwitchEffect6 , BikeSwitchEffectCube.transform.position , Quaternion.identity);
				break;
			}
		}
	}

	public void EnableBike1()
	{
		// Bike 1 needs no ownership check: it always stores OPPONENT_CAR 1 and shows Next.
		CurrentActiveBike = 1;
		Bike1.SetActive (true);
		Bike2.SetActive (false);
		Bike3.SetActive (false);
		Bike4.SetActive (false);

		ShowBike1Stats ();
		DisableAllBikeLockText();
		
		PlayerPrefs.SetInt ("OPPONENT_CAR", 1);

		NextButton.SetActive (true);
		PurchaseButton.SetActive (false);
	}
	public void EnableBike2()
	{
		CurrentActiveBike = 2;
		Bike1.SetActive (false);
		Bike2.SetActive (true);
		Bike3.SetActive (false);
		Bike4.SetActive (false);
		
		ShowBike2Stats ();
		// 0 or a missing key means not bought, so lock text and Purchase appear and the saved
		// choice is kept. 1 means bought, so it is saved as OPPONENT_CAR 2 and Next appears. Any
		// other value changes neither the buttons nor the saved choice.
		if(PlayerPrefs.GetInt("IS_BIKE2_LOCKED",0)==0)
		{
			ShowBike2LockText();

			NextButton.SetActive (false);
			PurchaseButton.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("IS_BIKE2_LOCKED",0)==1)
		{
			DisableAllBikeLockText();
			PlayerPrefs.SetInt ("OPPONENT_CAR", 2);

			NextButton.SetActive (true);
			PurchaseButton.SetActive (false);
		}
	}

	public void EnableBike3 ()
	{
		CurrentActiveBike = 3;
		Bike1.SetActive (false);
		Bike2.SetActive (false);
		Bike3.SetActive (true);
		Bike4.SetActive (false);
		
		ShowBike3Stats ();
		// Same rule as in EnableBike2, using IS_BIKE3_LOCKED and OPPONENT_CAR 3.
		if(PlayerPrefs.GetInt("IS_BIKE3_LOCKED",0)==0)
		{
			ShowBike3LockText();
			NextButton.SetActive (false);
			PurchaseButton.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("IS_BIKE3_LOCKED",0)==1)
		{
			DisableAllBikeLockText();
			PlayerPrefs.SetInt ("OPPONENT_CAR", 3);

			NextButton.SetActive (true);
			PurchaseButton.SetActive (false);
		}
	}

	public void EnableBike4 ()
	{
		CurrentActiveBike = 4;
		Bike1.SetActive (false);
		Bike2.SetActive (false);
		Bike3.SetActive (false);
		Bike4.SetActive (true);
		
		ShowBike4Stats ();
		// Same rule again, using IS_BIKE4_LOCKED and OPPONENT_CAR 4.
		if(PlayerPrefs.GetInt("IS_BIKE4_LOCKED",0)==0)
		{
			ShowBike4LockText();
			NextButton.SetActive (false);
			PurchaseButton.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("IS_BIKE4_LOCKED",0)==1)
		{
			DisableAllBikeLockText();
			PlayerPrefs.SetInt ("OPPONENT_CAR", 4);

			NextButton.SetActive (true);
			PurchaseButton.SetActive (false);
		}
	}
}
