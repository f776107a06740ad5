// Stand-in for the ad mediation plug-in (AdsManager, and the Heyzap SDK): no ad network is
// reached and nothing is shown; each call is only recorded, in order, so it can be read back.
using System.Collections.Generic;

public class AdsManager
{
	static AdsManager shared;

	public string admobBannerID, admobIntertitialID;
	public bool showBannerAtTop, initialized;
	public readonly List<string> calls = new List<string> ();

	public static AdsManager SharedObject ()
	{
		return shared ?? (shared = new AdsManager ());
	}

	public void Initialize () { initialized = true; }
	public void ShowBanner () { calls.Add ("ShowBanner"); }
	public void HideBanner () { calls.Add ("HideBanner"); }
	public void ShowAdmobInterstitial () { calls.Add ("ShowAdmobInterstitial"); }
	public void HideAdmobInterstitial () { calls.Add ("HideAdmobInterstitial"); }
	public void ShowHeyzapInterstitial () { calls.Add ("ShowHeyzapInterstitial"); }
	public void HideHeyzapInterstitial () { calls.Add ("HideHeyzapInterstitial"); }
	public void ShowChartboostInterstitial () { calls.Add ("ShowChartboostInterstitial"); }
	public void ShowLeadboltInterstitial () { calls.Add ("ShowLeadboltInterstitial"); }
	public void ShowUnityADS () { calls.Add ("ShowUnityADS"); }
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static readonly List<string> calls = new List<string> ();

		public static void showMediationTestSuite () { calls.Add ("showMediationTestSuite"); }
	}

	public static class HZInterstitialAd
	{
		public static void show () { HeyzapAds.calls.Add ("HZInterstitialAd.show"); }
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions (HZBannerShowOptions options) { HeyzapAds.calls.Add ("HZBannerAd.ShowWithOptions " + options.Position); }
		public static void hide () { HeyzapAds.calls.Add ("HZBannerAd.hide"); }
	}
}
