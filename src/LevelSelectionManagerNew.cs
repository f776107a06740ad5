/*
 * Runs the level-selection screen: a horizontal scroll list whose five items are scaled from the
 * scroll position, touch handling that switches SM off while a finger rests on the list, and
 * buttons that start an asynchronous scene load. Once a load starts, Update writes its progress as
 * a percentage until the operation reports done. Escape loads the menu scene the same way. The
 * first press of the level-one button loads the tutorial instead and records that it has done so.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionManagerNew : MonoBehaviour {

    public ScrollRect ScrollView;

    private AsyncOperation loading_obj;
    public Text LoadingText;
    public GameObject LoadingObjects;

    public ScrollManager SM;

    public GameObject TutorailExtraBck;
    public GameObject TutorailExtraText;
    
    void Awake()
    {
        
    }
	void Start () 
    {
        // The banner is hidden and shown again only while CAN_SHOW_ADS is 0.
        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.SharedObject().HideBanner();
            AdsManager.SharedObject().ShowBanner();
        }
        // Starts the list moving horizontally as the screen opens.
        ScrollView.velocity = new Vector2(2600, 0);
        // RectFire spans the full width and the middle 80% of the height, from 10% up to 90% of
        // Screen.height in touch coordinates.
        RectFire = new Rect(0, Screen.height * 0.1f, Screen.width * 1f, Screen.height * 0.8f);
        SM.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LoadMenu();
        }

        if (loading_obj != null)
        {
            if (!loading_obj.isDone)
            {
                // A progress of 0.456 shows as "45%", because the int cast truncates.
                LoadingText.text = "" + (int)(loading_obj.progress * 100) + "%";
            }
            else
            {
                loading_obj = null;
            }
        }


        for (int i = 0; i < Input.touchCount; i++)					
		{
            // A finger that is held or moving inside RectFire turns SM off. SM is turned on again
            // only when a touch ends or is cancelled inside RectFire.
            if ((Input.touchCount > 0 && Input.GetTouch(i).phase == TouchPhase.Began || Input.touchCount > 0 && Input.GetTouch(i).phase == TouchPhase.Stationary || Input.touchCount > 0 && Input.GetTouch(i).phase == TouchPhase.Moved))
            {
                if (RectFire.Contains(Input.GetTouch(i).position))
                {
                    print("in");
                    TouchState = 1;
                    SM.enabled = false;
                }
                
            }
            else if (Input.touchCount > 0 && Input.GetTouch(i).phase == TouchPhase.Canceled || Input.touchCount > 0 && Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                if (RectFire.Contains(Input.GetTouch(i).position))
                {
                    print("in2");
                    TouchState = 2;
                    SM.enabled = true;
                }

            }
            else
            {
                TouchState = 3;
                SM.enabled = true;
            }
            
        }
	}
    int TouchState;
    Rect RectFire;
    public float MaxObjectSize = 2f;
    public float MinObjectSize = 1f;
    public void OnScroll()
    {
        // mul maps the scroll position 0..1 to 0..1000, and item k reaches MaxObjectSize at mul
        // 250k. The gap between neighbours is split into a 100-wide shrink band for one item and a
        // 150-wide grow band for the next. Values below 0 or above 1000 change nothing.
        int mul = (int)(ScrollView.horizontalNormalizedPosition * 1000);

        if (mul <= 100)
        {
            if (mul < 0)
            {
            }
            else
            {
                // With the defaults, mul 40 gives child 0 a scale of 2 - 0.4 = 1.6. The z scale is
                // always 0.
                ScrollView.content.GetChild(0).localScale = new Vector3(MaxObjectSize - mul / 100f, MaxObjectSize - mul / 100f, 0);
            }
        }
        else if (mul > 100 && mul <= 250)
        {
            // Grow bands add up to 1 and shrink bands subtract up to 1, so the band ends meet only
            // when MaxObjectSize - MinObjectSize is 1. With the defaults, mul 250 gives 1 +
            // 150/150 = 2.
            ScrollView.content.GetChild(1).localScale = new Vector3(MinObjectSize + (mul - 100) / 150f, MinObjectSize + (mul - 100) / 150f, 0);
        }
        else if (mul > 250 && mul <= 350)
        {
            ScrollView.content.GetChild(1).localScale = new Vector3(MaxObjectSize - (mul - 250) / 100f, MaxObjectSize - (mul - 250) / 100f, 0);
        }
        else if (mul > 350 && mul <= 500)
        {
            ScrollView.content.GetChild(2).localScale = new Vector3(MinObjectSize + (mul - 350) / 150f, MinObjectSize + (mul - 350) / 150f, 0);
        }
        else if (mul > 500 && mul <= 600)
        {
            ScrollView.content.GetChild(2).localScale = new Vector3(MaxObjectSize - (mul - 500) / 100f, MaxObjectSize - (mul - 500) / 100f, 0);
        }
        else if (mul > 600 && mul <= 750)
        {
            ScrollView.content.GetChild(3).localScale = new Vector3(MinObjectSize + (mul - 600) / 150f, MinObjectSize + (mul - 600) / 150f, 0);
        }
        else if (mul > 750 && mul <= 850)
        {
            ScrollView.content.GetChild(3).localScale = new Vector3(MaxObjectSize - (mul - 750) / 100f, MaxObjectSize - (mul - 750) / 100f, 0);
        }
        else if (mul > 850 && mul <= 1000)
        {
            ScrollView.content.GetChild(4).localScale = new Vector3(MinObjectSize + (mul - 850) / 150f, MinObjectSize + (mul - 850) / 150f, 0);
        }


    }
    public void LoadLevelAsyn(string name)
    {
        loading_obj = Application.LoadLevelAsync(name);
        LoadingObjects.active = true;
    }
    public Texture TempTex;
    void OnGUIs()
    {
        GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.4f, 200, 40), "Temp :" + TouchState);
        GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.6f, 200, 40), "Scroll bar value :" + SM.SB.value);
    }

    public void LoadTutorialLevel()
    {
        LoadLevelAsyn("Level_Tutorial");
    }

    public void LoadLevel1()
    {
        // FIRST_TIME_ONLY_2 is set before loading, so only the first call diverts to the tutorial.
        if (PlayerPrefs.GetInt("FIRST_TIME_ONLY_2", 0) == 0)
        {
            PlayerPrefs.SetInt("FIRST_TIME_ONLY_2", 1);
            TutorailExtraBck.SetActive(true);
            TutorailExtraText.SetActive(true);
            LoadLevelAsyn("Level_Tutorial");

        }
        else
        {
            LoadLevelAsyn("Level1");
        }
    }

    public void LoadLevel2()
    {
        LoadLevelAsyn("Level2");				
	}

    public void LoadLevel3()
    {
        LoadLevelAsyn("Level3");				
	}

    public void LoadLevel4()
    {
    	LoadLevelAsyn("Level4");			
	}
	
	public void LoadLevel5()
    {
    	LoadLevelAsyn("Level5");				
	}
 
	
	public void LoadMenu()
	{
		LoadLevelAsyn("Menu");
	}
}
