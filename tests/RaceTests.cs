/*
 * Tests for the race scene: screen changes with time scale, pause flag and ads; car speed; swipe
 * lane changes; boost and slow motion; hits and pickups; fuel; revive; laps; and the tutorial.
 * Most tests build a RaceScene, optionally for Level_Tutorial, and drive it frame by frame. Many
 * first run 3.1 s, because during the start-up period hits cause no damage and the in-game shop
 * does not open. The game's components share state through PlayerPrefs flags such as IS_PAUSED,
 * MOTION_BLUR, SLOW_EFFECT, LEVEL_FAILED_REASON and RACE_COMPLETED. Tests set these to force a
 * case and read them to check one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : EngineTest
{
	/// <summary>
	/// One frame with no touches and the Escape key held.
	/// </summary>
	static void Escape ()
	{
		Engine.RunFrame (Frame, null, KeyCode.Escape);
	}

	/// <summary>
	/// The condition is checked before each frame, so no frame runs if it already holds. At most
	/// about seconds / Frame frames run: 8 s allows about 240. The test fails if the condition is
	/// still false at the end.
	/// </summary>
	static void RunUntil (System.Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Frame && !done (); i++)
			Engine.RunFrame (Frame);
		Assert.True (done ());
	}

	/// <summary>
	/// The name and tag are both the given tag. The collider lets Engine.Collide reach the object.
	/// Nothing else is attached, so this suits pickups that are handled by their tag alone.
	/// </summary>
	static GameObject Pickup (string tag)
	{
		GameObject go = new GameObject (tag) { tag = tag };
		go.AddComponent<BoxCollider> ();
		return go;
	}

	[Fact]
	public void Race_screens_keep_time_scale_pause_flag_and_ads_in_step ()
	{
		RaceScene race = new RaceScene ();
		Game_Manager_CS gm = race.GMCS;
		Run (Frame);
		Assert.True (gm.Play_Screen && gm.PlayScreenObjects.activeSelf && !gm.PauseScreenObjects.activeSelf);
		Escape ();
		Assert.True (gm.Pause_Screen && gm.PauseScreenObjects.activeSelf && !gm.PlayScreenObjects.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_PAUSED"));
		// Pausing freezes time and sets IS_PAUSED. After the first three start-up calls, it asks
		// for the banner and then a Unity ad.
		Assert.Equal (new [] { "ShowBanner", "ShowUnityADS" }, AdsManager.SharedObject ().calls.Skip (3));
		Escape ();
		Assert.True (gm.Play_Screen);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("IS_PAUSED"));

		// Level complete sets IS_LEVEL2_LOCKED to 1. Time keeps running until between 4.9 and 5.1
		// s, then stops. Escape does not leave this screen.
		gm.ShowLevelCompleteObjects ();
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_LEVEL2_LOCKED"));
		Assert.True (gm.LevelCompleteObjects.activeSelf);
		Run (4.9f);
		Assert.Equal (1, Time.timeScale);
		Run (0.2f);
		Assert.Equal (0, Time.timeScale);
		Escape ();
		Assert.True (gm.Level_Complete_Screen);

		// The loading text reads 48% after one second, and Level2 has loaded by 2.1 s.
		gm.LoadLevel2 ();
		Run (1f);
		Assert.Equal ("48%", gm.LoadingText.text);
		Run (1.1f);
		Assert.Equal (new [] { "Level2" }, Application.levelsLoaded);
	}

	[Fact]
	public void Screens_show_no_ads_once_paid_for_and_revive_and_fail_stop_time ()
	{
		// With CAN_SHOW_ADS at 1, none of pause, fail or revive records a single ad call. Escape
		// does not leave the failed screen, and the revive screen stops time.
		PlayerPrefs.SetInt ("CAN_SHOW_ADS", 1);
		RaceScene race = new RaceScene ();
		Run (Frame);
		Escape ();
		race.GMCS.ShowLevelFailedObjects ();
		Assert.True (race.GMCS.Level_Failed_Screen && race.GMCS.LevelFailedObjects.activeSelf);
		Escape ();
		Assert.True (race.GMCS.Level_Failed_Screen);
		race.GMCS.ShowReviveObjects ();
		Assert.Equal (0, Time.timeScale);
		Assert.Empty (AdsManager.SharedObject ().calls);
	}

	[Fact]
	public void In_game_shop_opens_only_in_normal_play ()
	{
		RaceScene race = new RaceScene ();
		Run (Frame);
		// The shop request is ignored on the first frame and while SLOW_EFFECT is 1. Otherwise it
		// opens with time stopped, and Escape returns to play.
		race.GMCS.OpenInAppInGamePlay ();
		Assert.True (race.GMCS.Play_Screen);
		Run (3.1f);
		PlayerPrefs.SetInt ("SLOW_EFFECT", 1);
		race.GMCS.OpenInAppInGamePlay ();
		Assert.True (race.GMCS.Play_Screen);
		PlayerPrefs.SetInt ("SLOW_EFFECT", 0);
		race.GMCS.OpenInAppInGamePlay ();
		Assert.True (race.GMCS.In_App_Screen && race.GMCS.InAppObjects.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Escape ();
		Assert.True (race.GMCS.Play_Screen);
		// Returning to play while SLOW_EFFECT is 1 restores a time scale of 0.5, not 1.
		PlayerPrefs.SetInt ("SLOW_EFFECT", 1);
		race.GMCS.ShowPlayScreenObjects ();
		Assert.Equal (0.5f, Time.timeScale);
	}

	[Fact]
	public void Speed_builds_eases_at_turns_coasts_and_slows_after_a_fail ()
	{
		// OPPONENT_CAR 3 shows PlayerCar3. After 2 s, the car and mover are both at 50. The mover
		// is between points 10 and 30, more than 20 units from the first track point.
		PlayerPrefs.SetInt ("OPPONENT_CAR", 3);
		RaceScene race = new RaceScene ();
		PlayerCarAI_CS car = race.PCAI;
		Run (2f);
		Assert.True (car.PlayerCar3.activeSelf && !car.PlayerCar1.activeSelf);
		Assert.Equal (50, car.CurrentSpeed);
		Assert.Equal (50, race.PlayerMover.speed);
		Assert.InRange (race.PlayerMover.currentPoint, 10, 30);
		Assert.True (Vector3.Distance (race.PlayerBody.transform.position, race.Track [0]) > 20);

		// At a turn, the speed falls from 50 to 48.75 over ten frames, 0.125 a frame. From 30,
		// though, one turn frame raises it to 31.
		car.AtTurn = true;
		Run (10 * Frame);
		Assert.Equal (48.75f, car.CurrentSpeed);
		car.CurrentSpeed = 30;
		Run (Frame);
		Assert.Equal (31, car.CurrentSpeed);
		car.AtTurn = false;

		// After the race is completed, the speed holds at 30 over four frames. With the fuel-ended
		// reason set, it falls from 30 to 26, 1 a frame.
		PlayerPrefs.SetInt ("RACE_COMPLETED", 1);
		Run (4 * Frame);
		Assert.Equal (30, car.CurrentSpeed);
		PlayerPrefs.SetString ("LEVEL_FAILED_REASON", "Fuel Ended");
		Run (4 * Frame);
		Assert.Equal (26, car.CurrentSpeed);
	}

	[Fact]
	public void Swipes_change_lane_through_the_clips_with_a_lock_and_skid_marks ()
	{
		RaceScene race = new RaceScene ();
		Animation clips = race.PlayerBody.GetComponent<Animation> ();
		Run (Frame);
		// Each ±120-pixel horizontal swipe is a lane change. The opposite swipe in the same frame
		// is ignored, while one four frames later is taken. Lanes seen here are -1, 0 and 1, each
		// with its own clip.
		Scene.Swipe (120, 0);
		Assert.Equal (1, race.PCAI.CarLane);
		Assert.True (clips.IsPlaying ("PlayerCarMovingRightFromMiddle"));
		Scene.Swipe (-120, 0);
		Assert.Equal (1, race.PCAI.CarLane);
		Run (4 * Frame);
		Scene.Swipe (-120, 0);
		Assert.Equal (0, race.PCAI.CarLane);
		Assert.True (clips.IsPlaying ("PlayerCarMovingMiddleFromRight"));
		// Skid marks are off right after the change, on by 0.2 s, and off again by 0.7 s.
		Assert.False (race.PCAI.straightSkidMarks.activeSelf);
		Run (0.2f);
		Assert.True (race.PCAI.straightSkidMarks.activeSelf);
		Run (0.5f);
		Assert.False (race.PCAI.straightSkidMarks.activeSelf);

		Run (0.3f);
		Scene.Swipe (-120, 0);
		Run (0.3f);
		Scene.Swipe (-120, 0);
		Assert.Equal (-1, race.PCAI.CarLane);
		Assert.True (clips.IsPlaying ("PlayerCarMovingLeftFromMiddle"));
	}

	[Fact]
	public void Lane_change_speed_rises_with_time_and_laps ()
	{
		RaceScene race = new RaceScene ();
		Animation clips = race.PlayerBody.GetComponent<Animation> ();
		// The lane-change clip speed is 1.75 at 0.5 s and 2.25 by 3.5 s. It is 2.4 on the second
		// lap.
		Run (0.5f);
		Scene.Swipe (120, 0);
		Assert.Equal (1.75f, clips ["PlayerCarMovingRightFromMiddle"].speed);
		Run (3f);
		Assert.Equal (2.25f, race.LaneChanger.LaneChangingSpeed);
		RunUntil (() => race.Laps.CurrentLap == 2, 6f);
		Run (Frame);
		Scene.Swipe (-120, 0);
		Assert.Equal (2.4f, clips ["PlayerCarMovingMiddleFromRight"].speed);
	}

	[Fact]
	public void Boost_and_slow_motion_spend_a_pickup_and_end_on_time ()
	{
		PlayerPrefs.SetInt ("BOOST_PICKUP_NUMBERS", 1);
		PlayerPrefs.SetInt ("SLOW_PICKUP_NUMBERS", 1);
		PlayerPrefs.SetInt ("SOUND", 1);
		RaceScene race = new RaceScene ();
		// Ten laps and no fuel use keep the race from ending or failing during this test, which
		// runs about 16 s.
		race.Laps.FinalLap = 10;
		race.Fuel.FuelConsumtionSpeed = 0;
		Run (1f);
		// At one second, the start-up period is still on, so the upward swipe starts no boost.
		Scene.Swipe (0, 150);
		Assert.Equal (0, PlayerPrefs.GetInt ("MOTION_BLUR"));
		Run (2.1f);

		// A boost spends one pickup and doubles the mover speed from 50 to 100. It turns on blur,
		// shield, sound and the boost camera clip. A downward swipe during the boost starts no
		// slow motion.
		Scene.Swipe (0, 150);
		Assert.Equal (1, PlayerPrefs.GetInt ("MOTION_BLUR"));
		Assert.Equal (0, PlayerPrefs.GetInt ("BOOST_PICKUP_NUMBERS"));
		Assert.Equal (100, race.PlayerMover.speed);
		Assert.True (race.Swiper.BlurrEffect.activeSelf && race.Swiper.BoostSheild.activeSelf && race.Swiper.BoostActivatedSound.activeSelf);
		Assert.True (race.CamAnimation.GetComponent<Animation> ().IsPlaying ("CamAnimation12_BoostNew"));
		Scene.Swipe (0, -150);
		Assert.Equal (0, PlayerPrefs.GetInt ("SLOW_EFFECT"));
		// The boost ends between 5.7 and 6.0 s, restoring speed 50 and clearing MOTION_BLUR.
		Run (5.7f);
		Assert.Equal (100, race.PlayerMover.speed);
		Run (0.3f);
		Assert.Equal (0, PlayerPrefs.GetInt ("MOTION_BLUR"));
		Assert.False (race.Swiper.BlurrEffect.activeSelf);
		Assert.Equal (50, race.PlayerMover.speed);

		// Slow motion halves the time scale for between 5.7 and 6.1 s of run frames, then clears
		// SLOW_EFFECT.
		Scene.Swipe (0, -150);
		Assert.Equal (1, PlayerPrefs.GetInt ("SLOW_EFFECT"));
		Assert.Equal (0.5f, Time.timeScale);
		Assert.True (race.Swiper.SlowEffect.activeSelf && race.Swiper.SlowEffectUI.activeSelf);
		Run (5.7f);
		Assert.Equal (0.5f, Time.timeScale);
		Run (0.4f);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("SLOW_EFFECT"));

		// With no boosts left, an upward swipe opens the in-game shop. It plays the no-more-boost
		// audio and sets BOOST_AUDIO_ONCE.
		Scene.Swipe (0, 150);
		Assert.True (race.GMCS.In_App_Screen);
		Assert.True (race.Swiper.NoMoreBoostAudio.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("BOOST_AUDIO_ONCE"));
	}

	[Fact]
	public void Hits_cost_health_and_the_last_one_crashes_the_car ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		RaceScene race = new RaceScene ();
		CollisionDetectorCS cd = race.CDCS;
		Run (3.1f);
		// Shake is cleared so that the 0.6 read below can only come from this hit.
		race.Shaker.shake = 0;
		// One hit costs a tenth of the bar: 1.0 becomes 0.9, shown as 90% a frame later. The first
		// hit also plays its sound, marks the rival's first impact, and records "Rival" as the
		// opponent hit.
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Assert.Equal (1, cd.CarHitValue);
		Assert.Equal (0.9f, cd.HealthBarImg.fillAmount, 4);
		Assert.Equal (0.6f, race.Shaker.shake);
		Assert.True (Played ("FirstHitSound"));
		Assert.True (race.RivalCrash.FirstHitImpact);
		Assert.Equal ("Rival", cd.opponenthit);
		Run (Frame);
		Assert.Equal ("90%", race.HealthText.text);
		Assert.False (cd.SmokeTrail1.activeSelf || cd.SmokeTrail2.activeSelf);

		// At 8 hits, only smoke trail 4 shows. The ninth hit adds trails 1 and 5, the low-health
		// audio, and LOW_HEALTH = 1.
		cd.CarHitValue = 8;
		Run (Frame);
		Assert.True (cd.SmokeTrail4.activeSelf && !cd.SmokeTrail3.activeSelf);
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Run (Frame);
		Assert.True (cd.SmokeTrail1.activeSelf && cd.SmokeTrail5.activeSelf && cd.LowHealthAudio.activeSelf && cd.LowHealthBeepAudio.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("LOW_HEALTH"));

		// The tenth hit crashes the car. The body becomes non-kinematic with one force, the crash
		// camera and skid marks appear, and the reason becomes Destroyed. The rival gets mass 200
		// and its mover stops.
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Rigidbody body = race.PlayerBody.GetComponent<Rigidbody> ();
		Assert.False (body.isKinematic);
		Assert.Single (body.forces);
		Assert.True (cd.CrashCamera.activeSelf && cd.CarSkidMarks.activeSelf);
		Assert.Equal ("Destroyed", PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
		Assert.Equal (200, race.RivalCar.GetComponent<Rigidbody> ().mass);
		Assert.False (race.RivalCrash.ParentMover.enabled);
		// Torque keeps being added: at least 25 in the first second. The revive screen appears
		// between 2.9 and 3.1 s, with the body asleep and time stopped.
		Run (1f);
		Assert.True (body.torques.Count >= 25);
		Run (1.9f);
		Assert.False (race.GMCS.Revive_Screen);
		Run (0.2f);
		Assert.True (race.GMCS.Revive_Screen && body.IsSleeping ());
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void No_damage_in_the_start_up_animation_the_tutorial_or_a_boost ()
	{
		RaceScene race = new RaceScene ();
		// On the first frame, the start-up period ignores the hit completely, with no damage and
		// no shake.
		Run (Frame);
		race.Shaker.shake = 0;
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Assert.Equal (0, race.CDCS.CarHitValue);
		Assert.Equal (0, race.Shaker.shake);
		Run (3.1f);
		// While boosting, a hit still shakes the camera but costs no health.
		PlayerPrefs.SetInt ("MOTION_BLUR", 1);
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Assert.Equal (0, race.CDCS.CarHitValue);
		Assert.Equal (0.6f, race.Shaker.shake);

		// In the tutorial, after a lane swipe, a hit costs nothing and plays one of two alternate
		// hit sounds.
		Engine.Reset ();
		PlayerPrefs.SetInt ("SOUND", 1);
		race = new RaceScene ("Level_Tutorial");
		Run (3.1f);
		Scene.Swipe (120, 0);
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Assert.Equal (0, race.CDCS.CarHitValue);
		Assert.True (Played ("FirstHitSound2") || Played ("FirstHitSound3"));
	}

	[Fact]
	public void Pickups_by_tag_fill_their_counters_with_sounds_and_effects ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		RaceScene race = new RaceScene ();
		CollisionDetectorCS cd = race.CDCS;
		race.Fuel.FuelConsumtionSpeed = 0;
		// The fuel bar is lowered to 0.5 after the first frame so the refill has room. Its
		// consumption is off so nothing else moves it.
		Run (Frame);
		race.Fuel.GetComponent<Image> ().fillAmount = 0.5f;
		Engine.Collide (race.PlayerBody, race.FuelPickUp);
		Assert.True (race.Fuel.REFILL && cd.FuelPickupSound.activeSelf && cd.FuelPickupSound2.activeSelf);
		// Cash adds 10 to CURRENT_CASH and sets the pickup flying upward at speed 2.
		Engine.Collide (race.PlayerBody, race.CashPickUp);
		Assert.Equal (10, PlayerPrefs.GetInt ("CURRENT_CASH"));
		Assert.Equal (2, race.CashPickUp.GetComponent<Translate> ().TranslationSpeedY);
		cd.CarHitValue = 3;
		cd.HealthBarImg.fillAmount = 0.7f;
		// A health pickup removes one hit and adds a tenth: 3 hits and 0.7 become 2 and 0.8.
		Engine.Collide (race.PlayerBody, Pickup ("HealthPickUp"));
		Assert.Equal (2, cd.CarHitValue);
		Assert.Equal (0.8f, cd.HealthBarImg.fillAmount, 4);
		Engine.Collide (race.PlayerBody, Pickup ("BoostPickUp"));
		Engine.Collide (race.PlayerBody, Pickup ("MotionPickUp"));
		Engine.Collide (race.PlayerBody, Pickup ("RevivePickUp"));
		Assert.True (cd.BoostPlus1Obj.activeSelf && cd.MotionPlus1Obj.activeSelf && cd.RevivePickupSound.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("REVIVE_PICKUP_NUMBERS"));
		// The boost count is still 0 right after the pickup. The test finds it at 1 two seconds
		// later, with the slow count at 1 as well.
		Assert.Equal (0, PlayerPrefs.GetInt ("BOOST_PICKUP_NUMBERS"));

		Run (Frame);
		// One frame refills 0.5 to 0.6 and removes the fuel pickup. The cash pickup stays until
		// some time within two seconds. Pickup sounds are switched off by then.
		Assert.Equal (0.6f, race.Fuel.GetComponent<Image> ().fillAmount, 4);
		Assert.False (race.FuelPickUp);
		Assert.True (race.CashPickUp);
		Run (2f);
		Assert.False (race.CashPickUp);
		Assert.Equal (1, PlayerPrefs.GetInt ("BOOST_PICKUP_NUMBERS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SLOW_PICKUP_NUMBERS"));
		Assert.False (cd.FuelPickupSound.activeSelf || cd.CashPickupSound.activeSelf || cd.BoostPickupSound.activeSelf);
	}

	[Fact]
	public void A_health_pickup_near_full_health_fills_the_bar ()
	{
		RaceScene race = new RaceScene ();
		Run (Frame);
		// One hit at 0.95 health: the pickup clears the hit and caps the bar at 1 instead of 1.05.
		race.CDCS.CarHitValue = 1;
		race.CDCS.HealthBarImg.fillAmount = 0.95f;
		Engine.Collide (race.PlayerBody, Pickup ("HealthPickUp"));
		Assert.Equal (0, race.CDCS.CarHitValue);
		Assert.Equal (1, race.CDCS.HealthBarImg.fillAmount);
	}

	[Fact]
	public void Fuel_drains_refills_and_an_empty_tank_fails_the_level ()
	{
		RaceScene race = new RaceScene ();
		Image bar = race.Fuel.GetComponent<Image> ();
		Run (1f);
		// The tank drains about 0.05 in the first second.
		Assert.InRange (bar.fillAmount, 0.945f, 0.955f);
		race.Fuel.FuelConsumtionSpeed = 0;
		// A refill from 0.95 is capped at 1. From 0.5, it adds a tenth, shown as 60% after two
		// frames.
		bar.fillAmount = 0.95f;
		race.Fuel.REFILL = true;
		Run (Frame);
		Assert.Equal (1, bar.fillAmount);
		bar.fillAmount = 0.5f;
		race.Fuel.REFILL = true;
		Run (2 * Frame);
		Assert.Equal ("60%", race.FuelText.text);

		// An empty tank sets the Fuel Ended reason within a frame. The failed screen follows
		// between 2.8 and 3.0 s later.
		bar.fillAmount = 0;
		Run (Frame);
		Assert.Equal ("Fuel Ended", PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
		Run (2.8f);
		Assert.False (race.GMCS.Level_Failed_Screen);
		Run (0.2f);
		Assert.True (race.GMCS.Level_Failed_Screen);
	}

	[Fact]
	public void No_fuel_failure_once_the_race_is_over_and_a_crash_stays_the_reason ()
	{
		RaceScene race = new RaceScene ();
		Run (Frame);
		// A Destroyed reason already set is not replaced by Fuel Ended. Once the race is
		// completed, an empty tank brings no failed screen.
		PlayerPrefs.SetString ("LEVEL_FAILED_REASON", "Destroyed");
		race.Fuel.GetComponent<Image> ().fillAmount = 0;
		Run (Frame);
		Assert.Equal ("Destroyed", PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
		PlayerPrefs.SetInt ("RACE_COMPLETED", 1);
		Run (3.1f);
		Assert.False (race.GMCS.Level_Failed_Screen);
	}

	void Crash (RaceScene race)
	{
		// Sets the hit count one below the maximum so that this one collision crashes the car.
		// Callers must be past the start-up period first, or the hit is ignored. The 3.1 s covers
		// the delay before the revive screen.
		race.CDCS.CarHitValue = race.CDCS.MaxCarHitValue - 1;
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Run (3.1f);
		Assert.True (race.GMCS.Revive_Screen);
	}

	[Fact]
	public void Revive_spends_a_stored_revive_and_resets_car_health_and_rivals ()
	{
		PlayerPrefs.SetInt ("REVIVE_PICKUP_NUMBERS", 1);
		RaceScene race = new RaceScene ();
		Run (3.1f);
		Crash (race);
		// The lane is set before reviving: lane 1 places the body at local x 4.7.
		race.PCAI.CarLane = 1;
		// A revive with one stored revive spends it. It restores full health and a kinematic body
		// that follows its parent again. It resets the reason to No Reason and returns to play.
		// REVIVED_NOW is set, then cleared within 0.35 s.
		race.Revive.OnReviveButtonClicked ();
		Assert.Equal (0, race.CDCS.CarHitValue);
		Assert.Equal (1, race.CDCS.HealthBarImg.fillAmount);
		Assert.True (race.PlayerBody.GetComponent<Rigidbody> ().isKinematic && race.CDCS.ParentFollower.enabled);
		Assert.Equal (4.7f, race.PlayerBody.transform.localPosition.x, 3);
		Assert.Equal ("No Reason", PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
		Assert.Equal (1, PlayerPrefs.GetInt ("REVIVED_NOW"));
		Assert.Equal (0, PlayerPrefs.GetInt ("REVIVE_PICKUP_NUMBERS"));
		Assert.True (race.GMCS.Play_Screen);
		// Within 0.15 s, the rival mover restarts with its body fully frozen, and the crash camera
		// is off.
		Run (0.15f);
		Assert.True (race.RivalCrash.ParentMover.enabled);
		Assert.Equal (RigidbodyConstraints.FreezeAll, race.RivalCar.GetComponent<Rigidbody> ().constraints);
		Assert.False (race.CDCS.CrashCamera.activeSelf);
		Run (0.2f);
		Assert.Equal (0, PlayerPrefs.GetInt ("REVIVED_NOW"));

		Crash (race);
		// With no revives stored, the button opens the buy dialog and stays on the revive screen.
		// Once its image fill reaches 0, the next frame shows the failed screen.
		race.Revive.OnReviveButtonClicked ();
		Assert.True (race.Revive.RevInappdialog.activeSelf && race.GMCS.Revive_Screen);
		Engine.RunFrame (Frame);
		Assert.Equal (AnimatorUpdateMode.Normal, race.Revive.MyAnimator.updateMode);
		race.Revive.MyImage.fillAmount = 0;
		Engine.RunFrame (Frame);
		Assert.True (race.GMCS.Level_Failed_Screen);
	}

	[Fact]
	public void Revive_screen_aims_at_the_stored_revive_and_blinks ()
	{
		Scene scene = new Scene ();
		GameObject go = scene.Root ("ReviveObjects");
		ReviveObjectsAimController aim = go.AddComponent<ReviveObjectsAimController> ();
		aim.DiamondAnimation = go.AddComponent<Animator> ();
		aim.BuyButtonAnimation = Scene.Child (go, "Buy").AddComponent<Animator> ();
		HealthPickUpAndRiviveAnimCS blink = go.AddComponent<HealthPickUpAndRiviveAnimCS> ();
		blink.MyImage = go.AddComponent<Image> ();
		blink.NormalColor = new Color (1, 0, 0, 1);
		scene.Open ();
		// The aim is set when the object becomes active. With no revives, the buy button animates.
		// With two, after deactivating and reactivating, the diamond animates instead.
		Assert.True (aim.BuyButtonAnimation.enabled && !aim.DiamondAnimation.enabled);
		PlayerPrefs.SetInt ("REVIVE_PICKUP_NUMBERS", 2);
		go.SetActive (false);
		go.SetActive (true);
		Assert.True (aim.DiamondAnimation.enabled && !aim.BuyButtonAnimation.enabled);

		Run (Frame);
		// Alpha is 1 normally. REVIVED_NOW fades it to 141 / 255 within two frames. After the flag
		// clears, 1.6 s restores NormalColor. LOW_HEALTH turns the Revive flag off and changes the
		// color again.
		Assert.Equal (1, blink.MyImage.color.a);
		PlayerPrefs.SetInt ("REVIVED_NOW", 1);
		Run (2 * Frame);
		Assert.Equal (141 / 255f, blink.MyImage.color.a, 4);
		PlayerPrefs.SetInt ("REVIVED_NOW", 0);
		Run (1.6f);
		Assert.Equal (blink.NormalColor, blink.MyImage.color);
		PlayerPrefs.SetInt ("LOW_HEALTH", 1);
		Run (Frame);
		Assert.False (blink.Revive);
		Assert.NotEqual (blink.NormalColor, blink.MyImage.color);
	}

	[Fact]
	public void Laps_are_counted_cued_and_the_last_one_finishes_the_race ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		RaceScene race = new RaceScene ();
		LapCountManagerCS laps = race.Laps;
		Run (Frame);
		// The count starts at lap 1, and the text shows 1/2 a frame later.
		Assert.Equal (1, laps.CurrentLap);
		Run (Frame);
		Assert.Equal ("1/2", race.LapText.text);
		Assert.False (laps.LapCompleteAudio.activeSelf);
		// Lap 2 arrives within 8 s, with its audio and camera clip. FINAL_LAP is set a frame
		// later, and the final-lap audio starts within 1.5 s.
		RunUntil (() => laps.CurrentLap == 2, 8f);
		Assert.True (laps.LapCompleteAudio.activeSelf);
		Assert.True (race.CamAnimation.GetComponent<Animation> ().IsPlaying ("CamAnimation10_Lap"));
		Run (Frame);
		Assert.Equal (1, PlayerPrefs.GetInt ("FINAL_LAP"));
		Assert.False (laps.FinalLapAudio.activeSelf);
		Run (1.5f);
		Assert.True (laps.FinalLapAudio.activeSelf);

		// Lap 3 ends the race. The text stays at 2/2, and RACE_COMPLETED and fireworks are set.
		// One of two race-complete clips plays, and the complete screen follows between 4.8 and
		// 5.0 s.
		RunUntil (() => laps.CurrentLap == 3, 8f);
		Run (2 * Frame);
		Assert.Equal ("2/2", race.LapText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("RACE_COMPLETED"));
		Assert.True (laps.FireWorks.activeSelf);
		Animation cam = race.CamAnimation.GetComponent<Animation> ();
		Assert.True (cam.IsPlaying ("CamAnimation17_RaceComplete") || cam.IsPlaying ("CamAnimation18_RaceComplete2"));
		Run (4.8f);
		Assert.False (race.GMCS.Level_Complete_Screen);
		Run (0.2f);
		Assert.True (race.GMCS.Level_Complete_Screen);
	}

	[Fact]
	public void A_lap_counts_once_per_pass_and_rearms_beyond_twenty_units ()
	{
		Scene scene = new Scene ();
		LapCountManagerCS laps = Scene.Fill (scene.Root ("LapLine").AddComponent<LapCountManagerCS> ());
		laps.PlayerCar = new GameObject ("Car").transform;
		laps.FinalLap = 3;
		laps.MCAPCS = Scene.Fill (scene.Root ("Camera").AddComponent<MainCamAnimationPlayerCS> ());
		laps.MCAPCS.gameObject.AddComponent<Animation> ();
		scene.Open ();
		// The car returns to the line from 15 units out and again from 21 out. Only the return
		// from beyond twenty units counts, so the lap ends at 2.
		foreach (float z in new [] { 0f, 3f, 15f, 0f, 21f, 6f, 0f })
		{
			laps.PlayerCar.position = new Vector3 (0, 0, z);
			Run (Frame);
		}
		Assert.Equal (2, laps.CurrentLap);
	}

	[Fact]
	public void Tutorial_stops_time_for_a_lane_change_a_boost_and_a_slow_motion_then_completes ()
	{
		PlayerPrefs.SetInt ("BOOST_PICKUP_NUMBERS", 1);
		PlayerPrefs.SetInt ("SLOW_PICKUP_NUMBERS", 1);
		RaceScene race = new RaceScene ("Level_Tutorial");
		TutorialManagerNew tutorial = race.Tutorial;
		SwipeCS_Tutorial reader = tutorial.SCST;
		Image fuel = race.Fuel.GetComponent<Image> ();
		race.Laps.FinalLap = 5;
		Run (Frame);
		// The tutorial takes the play screen, and its first ad calls hide the banner and the
		// Heyzap interstitial.
		Assert.True (tutorial.Play_Screen);
		Assert.Equal (new [] { "HideBanner", "HideHeyzapInterstitial" }, AdsManager.SharedObject ().calls.Take (2));
		Run (2.9f);
		Assert.Equal (0, reader.HelpNumber);
		// The lane step starts between 2.9 and 3.1 s, showing the lane hand and setting
		// Showing_TUTORAIL.
		RunUntil (() => reader.HelpNumber == 1, 0.2f);
		Assert.True (reader.LaneHand.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Showing_TUTORAIL"));
		float full = fuel.fillAmount;
		// A lane swipe while paused is ignored. A boost swipe during the lane step is also
		// ignored, with time stopped and fuel unchanged.
		Escape ();
		Assert.True (tutorial.Pause_Screen);
		Scene.Swipe (120, 0);
		Escape ();
		Assert.True (tutorial.Play_Screen);
		Scene.Swipe (0, 120);
		Run (1f);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (full, fuel.fillAmount);
		Assert.Equal (0, race.PCAI.CarLane);
		Assert.Equal (0, PlayerPrefs.GetInt ("MOTION_BLUR"));

		// The right swipe completes the step: lane 1, time restored, hand hidden and flag cleared.
		// The boost step follows within 0.4 s.
		Scene.Swipe (120, 0);
		Assert.Equal (1, race.PCAI.CarLane);
		Assert.Equal (1, Time.timeScale);
		Assert.False (reader.LaneHand.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Showing_TUTORAIL"));
		RunUntil (() => reader.HelpNumber == 2, 0.4f);
		Assert.True (reader.BoostHand.activeSelf);
		Scene.Swipe (0, 120);
		Assert.Equal (1, PlayerPrefs.GetInt ("MOTION_BLUR"));
		Assert.False (reader.BoostHand.activeSelf);
		// After the boost, the help number returns to 0. The slow step then comes within 0.4 s,
		// and the swipe down starts slow motion.
		Run (5.8f);
		Assert.Equal (0, reader.HelpNumber);
		RunUntil (() => reader.HelpNumber == 3, 0.4f);
		Assert.True (reader.SlowHand.activeSelf);
		Scene.Swipe (0, -120);
		Assert.Equal (0.5f, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("SLOW_EFFECT"));

		// The run stops either when the completion screen shows or when a fourth help step starts.
		// The help number must then be 0, with the tutorial's own completion objects showing, not
		// the level-complete screen.
		RunUntil (() => tutorial.Tutorial_Complete_Screen || reader.HelpNumber != 0, 20f);
		Assert.Equal (0, reader.HelpNumber);
		Assert.True (tutorial.TutorialCompleteObjects.activeSelf);
		Assert.False (race.GMCS.Level_Complete_Screen);
		// A frame later time is stopped, and LoadLevel1 loads Level1 within 2.1 s.
		Run (Frame);
		Assert.Equal (0, Time.timeScale);
		tutorial.LoadLevel1 ();
		Run (2.1f);
		Assert.Equal (new [] { "Level1" }, Application.levelsLoaded);
	}

	[Fact]
	public void Leaving_the_tutorial_during_a_step_clears_its_saved_flag ()
	{
		RaceScene race = new RaceScene ("Level_Tutorial");
		RunUntil (() => race.Tutorial.SCST.HelpNumber == 1, 3.2f);
		Assert.Equal (1, PlayerPrefs.GetInt ("Showing_TUTORAIL"));
		// Turning off the swiper in the middle of a step clears Showing_TUTORAIL at once.
		race.Swiper.enabled = false;
		Assert.Equal (0, PlayerPrefs.GetInt ("Showing_TUTORAIL"));
	}
}
