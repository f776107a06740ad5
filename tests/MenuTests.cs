/*
 * Tests for the menu-side screens: splash, loading screen, main menu, bike shop, camera drag,
 * share buttons and level selection. Each test builds its objects by hand on a Scene, opens it,
 * and drives it with Run, frames with Escape held, swipes or touches. Two builders do the setup
 * that several tests share: Menu and LevelSelection. Results are read from engine state:
 * PlayerPrefs, Application.levelsLoaded, AudioSource.clipsPlayed and the recorded AdsManager
 * calls. The EngineTest constructor clears all of these before each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Set by Menu, so it holds a value only after Menu has run in the same test.
	/// </summary>
	camRot CR;

	/// <summary>
	/// The camRot and the sound button Image are assigned before Scene.Fill, and the scene is
	/// opened only after that. Two frames then run, so the menu's start-up work is done before the
	/// caller acts.
	/// </summary>
	Game_Manager_Main_Menu_New Menu ()
	{
		Scene scene = new Scene ();
		GameObject pivot = scene.Root ("CameraPivot");
		CR = pivot.AddComponent<camRot> ();
		Scene.Child (pivot, "MenuCamera", "MainCamera").AddComponent<Camera> ();
		GameObject go = scene.Root ("MenuManager");
		Game_Manager_Main_Menu_New menu = go.AddComponent<Game_Manager_Main_Menu_New> ();
		menu.CR = CR;
		menu.SoundButtonImage = Scene.Child (go, "SoundButton").AddComponent<Image> ();
		Scene.Fill (menu);
		scene.Open ();
		Run (2 * Frame);
		return menu;
	}

	[Fact]
	public void Splash_loads_its_scene_after_the_delay ()
	{
		Scene scene = new Scene ();
		MenuLoaderAfterSplash splash = scene.Root ("Splash").AddComponent<MenuLoaderAfterSplash> ();
		splash.SceneName = "Menu";
		splash.LoadingDelay = 1f;
		scene.Open ();
		Run (0.9f);
		Assert.Empty (Application.levelsLoaded);
		Run (0.2f);
		Assert.Equal (new [] { "Menu" }, Application.levelsLoaded);
	}

	[Fact]
	public void Loading_screen_shows_bars_then_loads_and_fills_from_progress ()
	{
		Scene scene = new Scene ();
		loading2 loading = Scene.Fill (scene.Root ("Loading").AddComponent<loading2> ());
		loading.LoadingImage = Scene.Child (loading.gameObject, "Bar").AddComponent<Image> ();
		loading.LoadingImage.fillAmount = 0;
		loading.levelName = "Level1";
		scene.Open ();
		Run (1.9f);
		Assert.False (loading.Bars.activeSelf);
		Run (0.2f);
		Assert.True (loading.Bars.activeSelf);
		Run (0.9f);
		Assert.Equal (0, loading.LoadingImage.fillAmount);
		Run (1f);
		Assert.InRange (loading.LoadingImage.fillAmount, 0.45f, 0.55f);
		Run (1.1f);
		Assert.Equal (new [] { "Level1" }, Application.levelsLoaded);
	}

	[Fact]
	public void Main_menu_sets_first_launch_defaults_and_switches_panels ()
	{
		// A first launch writes FIRST_TIME_ONLY_1 = 1, two boosts, two slow-motion pickups and
		// sound on.
		Game_Manager_Main_Menu_New menu = Menu ();
		Assert.Equal (new [] { 1, 2, 2, 1 }, new [] { "FIRST_TIME_ONLY_1", "BOOST_PICKUP_NUMBERS", "SLOW_PICKUP_NUMBERS", "SOUND" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.True (menu.Main_Objects && menu.MainObjects.activeSelf);

		menu.ShowShop ();
		Run (0.15f);
		Assert.True (menu.Shop_Objects && menu.ShopObjects.activeSelf && !menu.MainObjects.activeSelf);
		// The arguments are no touches and the Escape key held. In the shop, Escape goes back to
		// the main panel. On the main panel, the second Escape opens the quit panel.
		Engine.RunFrame (Frame, null, KeyCode.Escape);
		Run (Frame);
		Assert.True (menu.Main_Objects && !menu.ShopObjects.activeSelf);
		Engine.RunFrame (Frame, null, KeyCode.Escape);
		Assert.True (menu.Quit_Objects && menu.QuitObjects.activeSelf);
		menu.QuitApplication ();
		Assert.True (Application.quitRequested);

		// Here AddCash shows $5000 after one frame. Next loads LevelSelection between 0.4 and 0.6
		// s later.
		menu.AddCash ();
		Run (Frame);
		Assert.Equal ("$5000", menu.TotalCashText.text);
		menu.Next ();
		Run (0.4f);
		Assert.Empty (Application.levelsLoaded);
		Run (0.2f);
		Assert.Equal (new [] { "LevelSelection" }, Application.levelsLoaded);
	}

	[Fact]
	public void First_launch_defaults_are_not_written_again ()
	{
		PlayerPrefs.SetInt ("FIRST_TIME_ONLY_1", 1);
		PlayerPrefs.SetInt ("SOUND", 0);
		Menu ();
		Assert.Equal (0, PlayerPrefs.GetInt ("SOUND"));
		Assert.Equal (0, PlayerPrefs.GetInt ("BOOST_PICKUP_NUMBERS"));
	}

	[Fact]
	public void Sound_button_keeps_setting_sprite_and_click_sounds_in_step ()
	{
		Game_Manager_Main_Menu_New menu = Menu ();
		Assert.Same (menu.SoundOnSprite, menu.SoundButtonImage.sprite);
		menu.PlayButtonClickSound ();
		Assert.True (Played ("ButtonClickSound"));

		menu.OnSoundButtonClick ();
		Assert.Equal (0, PlayerPrefs.GetInt ("SOUND"));
		Assert.Same (menu.SoundOffSprite, menu.SoundButtonImage.sprite);
		AudioSource.clipsPlayed.Clear ();
		menu.PlaySimpleButtonClickSound ();
		Assert.Empty (AudioSource.clipsPlayed);

		menu.OnSoundButtonClick ();
		menu.CheckSoundSprite ();
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND"));
		Assert.Same (menu.SoundOnSprite, menu.SoundButtonImage.sprite);
	}

	[Fact]
	public void Bike_shop_navigates_locks_and_sells_bikes ()
	{
		Game_Manager_Main_Menu_New menu = Menu ();
		Assert.Equal (1, menu.CurrentActiveBike);
		// Both clicks come in the same frame, yet the bike moves only one step, from 1 to 2.
		// Exactly one switch effect clone appears across the six effect prefabs.
		menu.OnRightNavigatonButtonClicked ();
		menu.OnRightNavigatonButtonClicked ();
		Assert.Equal (2, menu.CurrentActiveBike);
		Assert.True (menu.Bike2.activeSelf && menu.Bike2LockText.activeSelf && menu.PurchaseButton.activeSelf && !menu.NextButton.activeSelf);
		Assert.Single (Enumerable.Range (1, 6).SelectMany (i => Clones ("BikeSwitchEffect" + i)));
		Assert.Equal (1, PlayerPrefs.GetInt ("OPPONENT_CAR"));

		// Without enough cash, only the insufficient-funds text shows. With 20000, the bike costs
		// 15000, leaving 5000. It also becomes the OPPONENT_CAR and unlocks the Next button.
		menu.OnPurchaseButtonClick ();
		Assert.True (menu.InsuffTextObj.activeSelf);
		PlayerPrefs.SetInt ("TOTAL_CASH", 20000);
		menu.OnPurchaseButtonClick ();
		Assert.Equal (5000, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Assert.Equal (2, PlayerPrefs.GetInt ("OPPONENT_CAR"));
		Assert.True (menu.NextButton.activeSelf && !menu.Bike2LockText.activeSelf);

		// Later clicks are spaced half a second apart. A purchase attempt on the next bike leaves
		// the 5000 untouched.
		Run (0.5f);
		menu.OnRightNavigatonButtonClicked ();
		menu.OnPurchaseButtonClick ();
		Assert.Equal (5000, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Run (0.5f);
		menu.OnLeftNavigatonButtonClicked ();
		Run (0.5f);
		menu.OnLeftNavigatonButtonClicked ();
		Run (0.5f);
		menu.OnLeftNavigatonButtonClicked ();
		Assert.Equal (4, menu.CurrentActiveBike);
		Assert.True (menu.Bike4LockText.activeSelf);
	}

	[Fact]
	public void CamRot_turns_the_camera_by_drag_only_while_the_shop_is_open ()
	{
		Game_Manager_Main_Menu_New menu = Menu ();
		Scene.Swipe (200, 0);
		Assert.Equal (0, CR.transform.eulerAngles.y, 3);

		menu.ShowShop ();
		Run (0.15f);
		Scene.Swipe (200, 0);
		Assert.Equal (200 * CR.RotationSpeed, CR.transform.eulerAngles.y, 3);

		Engine.RunFrame (Frame, null, KeyCode.Escape);
		Run (Frame);
		Scene.Swipe (-100, 0);
		Assert.Equal (200 * CR.RotationSpeed, CR.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void Share_and_more_games_buttons ()
	{
		// Share records exactly one entry, whose second element is a store details link. More
		// games opens exactly one developer page.
		Game_Manager_Main_Menu_New menu = Menu ();
		menu.shareBT ();
		string[] share = Assert.Single (SocialNetworks.shared);
		Assert.StartsWith ("https://play.google.com/store/apps/details?id=", share [1]);
		menu.moreBT ();
		Assert.StartsWith ("https://play.google.com/store/apps/developer?id=", Assert.Single (Application.openedURLs));
	}

	LevelSelectionManagerNew LevelSelection ()
	{
		Scene scene = new Scene ();
		GameObject go = scene.Root ("LevelSelection");
		LevelSelectionManagerNew selection = Scene.Fill (go.AddComponent<LevelSelectionManagerNew> ());
		selection.ScrollView = go.AddComponent<ScrollRect> ();
		selection.ScrollView.content = (RectTransform)new GameObject ("Content", typeof (RectTransform)).transform;
		for (int i = 0; i < 5; i++)
			new GameObject ("Level" + (i + 1), typeof (RectTransform)).transform.parent = selection.ScrollView.content;
		selection.SM = Scene.Child (go, "Scroll").AddComponent<ScrollManager> ();
		selection.SM.SB = selection.SM.gameObject.AddComponent<Scrollbar> ();
		scene.Open ();
		Run (Frame);
		return selection;
	}

	[Fact]
	public void Level_selection_scrolls_scales_snaps_and_loads ()
	{
		LevelSelectionManagerNew selection = LevelSelection ();
		Assert.Equal (2600, selection.ScrollView.velocity.x);
		Assert.Equal (new [] { "HideBanner", "ShowBanner" }, AdsManager.SharedObject ().calls);
		// A position of 0.175 scales the second level to 1.5.
		selection.ScrollView.horizontalNormalizedPosition = 0.175f;
		selection.OnScroll ();
		Assert.Equal (1.5f, selection.ScrollView.content.GetChild (1).localScale.x, 3);

		// A stationary touch in the middle of the screen holds the bar at 0.3 for 30 frames. After
		// the touch ends, two seconds move it to 0.25, to two places.
		selection.SM.SB.value = 0.3f;
		Vector2 middle = new Vector2 (Screen.width / 2, Screen.height / 2);
		for (int i = 0; i < 30; i++)
			Engine.RunFrame (Frame, new [] { new Touch (TouchPhase.Stationary, middle) });
		Assert.Equal (0.3f, selection.SM.SB.value, 3);
		Engine.RunFrame (Frame, new [] { new Touch (TouchPhase.Ended, middle) });
		Run (2f);
		Assert.Equal (0.25f, selection.SM.SB.value, 2);

		// The first LoadLevel1 shows the tutorial extras and leads to Level_Tutorial; the second
		// call leads to Level1. An Escape then loads Menu. The loaded list keeps all three in
		// order.
		selection.LoadLevel1 ();
		Assert.True (selection.TutorailExtraBck.activeSelf && selection.TutorailExtraText.activeSelf && selection.LoadingObjects.activeSelf);
		Run (1f);
		Assert.Equal ("48%", selection.LoadingText.text);
		Run (1.1f);
		selection.LoadLevel1 ();
		Run (2.1f);
		Engine.RunFrame (Frame, null, KeyCode.Escape);
		Run (2.1f);
		Assert.Equal (new [] { "Level_Tutorial", "Level1", "Menu" }, Application.levelsLoaded);
	}

	[Fact]
	public void A_touch_outside_the_scroll_area_leaves_snapping_on ()
	{
		LevelSelectionManagerNew selection = LevelSelection ();
		Engine.RunFrame (Frame, new [] { new Touch (TouchPhase.Stationary, new Vector2 (10, 5)) });
		Assert.True (selection.SM.enabled);
		Engine.RunFrame (Frame, new [] { new Touch (TouchPhase.Moved, new Vector2 (10, Screen.height / 2)) });
		Assert.False (selection.SM.enabled);
	}
}
