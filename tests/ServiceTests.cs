/*
 * Checks the shop, ad and small UI components against recorded PlayerPrefs and ad calls. Purchases
 * grant counters only after INABManager is told that payments succeed. MediationADS sets up
 * AdsManager and forwards its buttons to AdsManager or HeyzapAds. The UI helpers enable, animate
 * or destroy objects on timers or game events. Granted reads the four counters in a fixed order,
 * so the effect of a purchase is checked with one array comparison.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : EngineTest
{
	/// <summary>
	/// Index 0 is the ad-free flag, followed by the boost, slow-motion and revive counts.
	/// </summary>
	static readonly string[] Counters = { "CAN_SHOW_ADS", "BOOST_PICKUP_NUMBERS", "SLOW_PICKUP_NUMBERS", "REVIVE_PICKUP_NUMBERS" };

	static int[] Granted ()
	{
		return Counters.Select (k => PlayerPrefs.GetInt (k)).ToArray ();
	}

	[Fact]
	public void Purchases_grant_nothing_unpaid_and_each_sku_when_paid ()
	{
		Scene scene = new Scene ();
		InappPurchases single = scene.Root ("Shop").AddComponent<InappPurchases> ();
		InappPurchases_Multiple multiple = scene.Root ("Packs").AddComponent<InappPurchases_Multiple> ();
		scene.Open ();
		Run (Frame);
		// Before any paid answer, neither store grants anything or calls an ad method.
		single.Buy ("adfree");
		multiple.Buy ("boostandslowmotionspack");
		Run (2 * Frame);
		Assert.Equal (new [] { 0, 0, 0, 0 }, Granted ());
		Assert.Empty (AdsManager.SharedObject ().calls);

		// Once payments answer paid, buying adfree while the pack store is inactive sets
		// CAN_SHOW_ADS to 1 and hides the banner and the Admob interstitial.
		INABManager.AnswerPaidForTest (true);
		multiple.gameObject.SetActive (false);
		single.Buy ("adfree");
		Run (2 * Frame);
		Assert.Equal (new [] { 1, 0, 0, 0 }, Granted ());
		Assert.Equal (new [] { "HideBanner", "HideAdmobInterstitial" }, AdsManager.SharedObject ().calls);

		single.gameObject.SetActive (false);
		multiple.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("CAN_SHOW_ADS", 0);
		// The totals add up: the 10 and 25 packs add 10 and 25, revives adds 10, and the combined
		// pack sets ad-free and adds 30 boosts and 30 slow-motions; an unknown sku changes
		// nothing.
		var packs = new (string Sku, int[] Total)[] {
			("boostpack10", new [] { 0, 10, 0, 0 }),
			("boostpack25", new [] { 0, 35, 0, 0 }),
			("slowmotionspack10", new [] { 0, 35, 10, 0 }),
			("slowmotionspack25", new [] { 0, 35, 35, 0 }),
			("revives", new [] { 0, 35, 35, 10 }),
			("boostandslowmotionspack", new [] { 1, 65, 65, 10 }),
			("somethingelse", new [] { 1, 65, 65, 10 }),
		};
		foreach (var pack in packs)
		{
			multiple.Buy (pack.Sku);
			Run (2 * Frame);
			Assert.Equal (pack.Total, Granted ());
		}
		// The pack store also accepts adfree and sets the flag back to 1.
		PlayerPrefs.SetInt ("CAN_SHOW_ADS", 0);
		multiple.Buy ("adfree");
		Run (2 * Frame);
		Assert.Equal (1, PlayerPrefs.GetInt ("CAN_SHOW_ADS"));
	}

	[Fact]
	public void Mediation_starts_ads_shows_the_first_interstitial_once_and_its_buttons_show_each_network ()
	{
		Scene scene = new Scene ();
		MediationADS ads = scene.Root ("Ads").AddComponent<MediationADS> ();
		scene.Open ();
		AdsManager manager = AdsManager.SharedObject ();
		// Opening the scene sets up the manager with a bottom banner and the two Admob ids.
		Assert.True (manager.initialized && !manager.showBannerAtTop);
		Assert.Equal ("ADMOB_BANNER_ID", manager.admobBannerID);
		Assert.Equal ("ADMOB_INTERSTITIAL_ID", manager.admobIntertitialID);
		// Nothing is shown before 2 s; just after, a banner and a Heyzap interstitial are shown.
		Run (1.9f);
		Assert.Empty (manager.calls);
		Run (0.2f);
		Assert.Equal (new [] { "ShowBanner", "ShowHeyzapInterstitial" }, manager.calls);

		manager.calls.Clear ();
		// A second instance shows only the banner, so the first interstitial appears only once;
		// with CAN_SHOW_ADS at 1, a third instance adds no call at all.
		new Scene ().Root ("Ads2").AddComponent<MediationADS> ().gameObject.SetActive (true);
		Run (2.1f);
		Assert.Equal (new [] { "ShowBanner" }, manager.calls);
		PlayerPrefs.SetInt ("CAN_SHOW_ADS", 1);
		new Scene ().Root ("Ads3").AddComponent<MediationADS> ().gameObject.SetActive (true);
		Run (2.1f);
		Assert.Equal (new [] { "ShowBanner" }, manager.calls);

		manager.calls.Clear ();
		// The Heyzap buttons go to HeyzapAds, with the banner at the top; the other buttons go
		// through AdsManager in the order pressed.
		ads.MediationAD ();
		ads.InterstitialAD ();
		ads.Mediationbanner ();
		ads.HideMediationbanner ();
		Assert.Equal (new [] { "showMediationTestSuite", "HZInterstitialAd.show", "HZBannerAd.ShowWithOptions top", "HZBannerAd.hide" }, HeyzapAds.calls);
		ads.AdmobInterstital ();
		ads.HideAdmobInterstitial ();
		ads.Admobbanner ();
		ads.HideAdmobbanner ();
		ads.ChartboostInterstital ();
		ads.LeadboltInterstital ();
		ads.HeyzapInterstital ();
		ads.unityAd ();
		Assert.Equal (new [] { "ShowAdmobInterstitial", "HideAdmobInterstitial", "ShowBanner", "HideBanner", "ShowChartboostInterstitial", "ShowLeadboltInterstitial", "ShowHeyzapInterstitial", "ShowUnityADS" }, manager.calls);
	}

	[Fact]
	public void Small_ui_helpers_enable_disable_jolt_and_destroy ()
	{
		Scene scene = new Scene ();
		EnableOtherObjectOnEnable mirror = Scene.Fill (scene.Root ("Mirror").AddComponent<EnableOtherObjectOnEnable> ());
		InappHandManager hand = scene.Root ("Hand").AddComponent<InappHandManager> ();
		InappSceneFirstTimeAnim panel = scene.Root ("Panel").AddComponent<InappSceneFirstTimeAnim> ();
		panel.PanelRect = panel.gameObject.AddComponent<ScrollRect> ();
		PlayJerkAnim jerk = scene.Root ("Jerk").AddComponent<PlayJerkAnim> ();
		jerk.gameObject.AddComponent<Animation> ();
		GameObject child = Scene.Child (jerk.gameObject, "Child");
		child.SetActive (false);
		child.AddComponent<PlayClildJerkAnim> ().PJA = jerk;
		GameObject fuel = scene.Root ("FuelHud");
		fuel.AddComponent<DestroyOnFuelEndedCS> ();
		Game_Manager_CS gm = Scene.Fill (new GameObject ("GM").AddComponent<Game_Manager_CS> ());
		GameObject hud = scene.Root ("Hud");
		hud.AddComponent<DestroyOnLevelFail> ().GMCS = gm;
		scene.Open ();
		// At 0.9 s the mirror's target is still off and the panel has x velocity -3000; by 1.1 s
		// the target is on, and disabling the mirror turns it off one frame later. The hand hides
		// itself within the next two seconds.
		Run (0.9f);
		Assert.False (mirror.ObjectToEnable.activeSelf);
		Assert.Equal (-3000, panel.PanelRect.velocity.x);
		Run (0.2f);
		Assert.True (mirror.ObjectToEnable.activeSelf);
		mirror.gameObject.SetActive (false);
		Run (Frame);
		Assert.False (mirror.ObjectToEnable.activeSelf);
		Run (2f);
		Assert.False (hand.gameObject.activeSelf);

		// Activating the child starts a wait of about one second before the parent plays the ABC
		// clip.
		child.SetActive (true);
		Run (0.9f);
		Assert.False (jerk.GetComponent<Animation> ().isPlaying);
		Run (0.2f);
		Assert.True (jerk.GetComponent<Animation> ().IsPlaying ("ABC"));

		Assert.True (fuel && hud);
		// With the fuel reason set, ShowLevelFailedObjects destroys both the fuel HUD and the
		// level-fail HUD by the next frame.
		PlayerPrefs.SetString ("LEVEL_FAILED_REASON", "Fuel Ended");
		gm.ShowLevelFailedObjects ();
		Run (Frame);
		Assert.False (fuel || hud);
	}
}
