/*
 * Configures the shared AdsManager with banner and interstitial IDs on Awake and, unless the
 * CAN_SHOW_ADS preference is set, shows ads two seconds later. The static FIRSTTIME flag outlives
 * this object, so the Heyzap interstitial in calAds is shown only once while the app runs, even if
 * the component is created again. Each public method shows or hides one ad, either directly
 * through the Heyzap SDK or through AdsManager.
 */
using UnityEngine;
using Heyzap;


public class MediationADS : MonoBehaviour {

    private AdsManager manager;

	static public bool FIRSTTIME=true;

	void Awake()
	{
        manager = AdsManager.SharedObject();
		//Admob
        manager.admobBannerID = "ADMOB_BANNER_ID";
        manager.showBannerAtTop = false;
        manager.admobIntertitialID = "ADMOB_INTERSTITIAL_ID";
		manager.Initialize ();

		// A nonzero CAN_SHOW_ADS, which the purchase scripts set to 1, skips the delayed ad call.
		if(PlayerPrefs.GetInt("CAN_SHOW_ADS",0)==0)
		{
			Invoke("calAds",2f);
		}
		
	}
	
	void calAds()
	{

        AdsManager.SharedObject().ShowBanner();
		if(FIRSTTIME)
		{
		  AdsManager.SharedObject().ShowHeyzapInterstitial();
		  FIRSTTIME=false;	
		}
	}

    void Update()
    {

    }


    //----------Heyzap-------//

	public void MediationAD()
	{
		HeyzapAds.showMediationTestSuite ();
	}
	

	public void InterstitialAD()
	{
		HZInterstitialAd.show ();
	}

  
    public void Mediationbanner()
    {
		HZBannerShowOptions options = new HZBannerShowOptions();
		// The Heyzap banner goes at the top, unlike the AdsManager banner, which is configured
		// with showBannerAtTop false.
		options.Position = "top";
        HZBannerAd.ShowWithOptions(options);
    }

    public void HideMediationbanner()
    {
        HZBannerAd.hide();
    }
    
    //-------Admob-------//
    public void AdmobInterstital()
    {
        AdsManager.SharedObject().ShowAdmobInterstitial();
    }

    public void HideAdmobInterstitial()
    {
        AdsManager.SharedObject().HideAdmobInterstitial();
    }
    
    
    public void Admobbanner()
    {
        AdsManager.SharedObject().ShowBanner();
    }

    public void HideAdmobbanner()
    {
        AdsManager.SharedObject().HideBanner();
    }


    //-----Chartboost----//
    public void ChartboostInterstital()
    {
        AdsManager.SharedObject().ShowChartboostInterstitial();
    }

    //-----Leadbolt------//
    
    public void LeadboltInterstital()
    {
        AdsManager.SharedObject().ShowLeadboltInterstitial();
    }

    
    //---Heyzap----//

    public void HeyzapInterstital()
    {
        AdsManager.SharedObject().ShowHeyzapInterstitial();
    }
    //---Unity------//
    
    public void unityAd()
    {
        AdsManager.SharedObject().ShowUnityADS();
    }   
}
