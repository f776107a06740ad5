/*
 * Exercises camera, sound, HUD and small motion scripts by building scenes from root objects,
 * opening them and running the engine for spans of seconds or single frames. Each test then
 * asserts on the transforms, active flags, audio levels, texts and PlayerPrefs values that the
 * scripts leave behind. Most tests switch a PlayerPrefs flag such as SLOW_EFFECT or IS_PAUSED,
 * Time.timeScale or a mover's speed partway through, then assert on what changes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CameraSoundHudTests : EngineTest
{
	/// <summary>
	/// Puts a T on a new root object with the given name and passes it through Scene.Fill; the
	/// tests use this for components whose fields, such as GetReadyAudio, TurningSkidMarksSound,
	/// MyText and CashText, they later read without assigning them.
	/// </summary>
	static T Add<T> (Scene scene, string name) where T : Component, new ()
	{
		return Scene.Fill (scene.Root (name).AddComponent<T> ());
	}

	/// <summary>
	/// The waits add up, so each cue is checked on both sides of its moment: at about 0.3 s only
	/// GetReady is active, by 2.4 s LetsStart has joined it, by 2.6 s GetReady is off while the
	/// start-up flag is still 1, by 3.1 s the flag is 0, and by 5.1 s LetsStart is off.
	/// </summary>
	[Fact]
	public void Intro_cameras_play_a_clip_and_time_their_cues ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		Scene scene = new Scene ();
		MainCamAnimationPlayerCS main = Add<MainCamAnimationPlayerCS> (scene, "MainCamera");
		Animation clips = main.gameObject.AddComponent<Animation> ();
		scene.Open ();
		Run (Frame);
		// The pattern accepts any clip of the set, so the test holds whichever one is picked, but
		// exactly one must have played.
		Assert.Matches ("^CamAnimation[13567]$", Assert.Single (clips.played));
		Assert.Equal (1, PlayerPrefs.GetInt ("Playing_Start_Up_Animation"));
		Run (0.3f);
		Assert.True (main.GetReadyAudio.activeSelf && !main.LetsStartAudio.activeSelf);
		Run (2.1f);
		Assert.True (main.GetReadyAudio.activeSelf && main.LetsStartAudio.activeSelf);
		Run (0.2f);
		Assert.False (main.GetReadyAudio.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Playing_Start_Up_Animation"));
		Run (0.5f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Playing_Start_Up_Animation"));
		Run (2f);
		Assert.False (main.LetsStartAudio.activeSelf);
		// With SLOW_EFFECT on, a further PlayRandomAnimation call is expected to add nothing, so
		// the played list still holds one clip.
		PlayerPrefs.SetInt ("SLOW_EFFECT", 1);
		main.PlayRandomAnimation ();
		Assert.Single (clips.played);

		// For the second camera, the start-up flag is expected to still be 1 at about 3.8 s and to
		// be 0 by about 4.0 s.
		Engine.Reset ();
		scene = new Scene ();
		StartUpAnimationPlayer startUp = Add<StartUpAnimationPlayer> (scene, "StartCamera");
		clips = startUp.gameObject.AddComponent<Animation> ();
		scene.Open ();
		Run (Frame);
		Assert.Matches ("^StartCamAnim(3|9|10|11|12|13|15)$", Assert.Single (clips.played));
		Run (3.8f);
		Assert.Equal (1, PlayerPrefs.GetInt ("Playing_Start_Up_Animation"));
		Run (0.2f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Playing_Start_Up_Animation"));
		Assert.False (startUp.GetReadyAudio.activeSelf);
	}

	/// <summary>
	/// A target at (10,0,20) yawed 90 degrees faces (1,0,0), so the expected camera spot (0,5,20)
	/// is 10 units behind it and 5 above; a dot product above 0.999 means the camera points at the
	/// target within about 2.6 degrees.
	/// </summary>
	[Fact]
	public void Follow_cameras_trail_their_targets ()
	{
		Scene scene = new Scene ();
		GameObject target = scene.Root ("Target");
		target.transform.position = new Vector3 (10, 0, 20);
		target.transform.rotation = Quaternion.Euler (0, 90, 0);
		SmoothFollowCS smooth = scene.Root ("Camera").AddComponent<SmoothFollowCS> ();
		smooth.target = target.transform;
		ObjectFollowCS follow = scene.Root ("Follower").AddComponent<ObjectFollowCS> ();
		follow.Object_To_Follow = target;
		CrashCameraManagerCS crash = scene.Root ("CrashCamera").AddComponent<CrashCameraManagerCS> ();
		crash.Position = new Vector3 (1, 2, 3);
		scene.Open ();
		Run (4f);
		Assert.True (Vector3.Distance (smooth.transform.position, new Vector3 (0, 5, 20)) < 0.05f);
		Assert.True (Vector3.Dot (smooth.transform.forward, (target.transform.position - smooth.transform.position).normalized) > 0.999f);
		Assert.True (Vector3.Distance (follow.transform.position, target.transform.position) < 0.01f);
		Assert.Equal (90, follow.transform.eulerAngles.y, 1);
		// Moving the crash camera away and then toggling its object off and on is expected to put
		// it back at its Position.
		crash.transform.position = Vector3.zero;
		crash.gameObject.SetActive (false);
		crash.gameObject.SetActive (true);
		Assert.Equal (new Vector3 (1, 2, 3), crash.transform.position);
	}

	/// <summary>
	/// With turn points 10 and 30, one second in lane 1 should leave the cube at x above 8 with
	/// skid marks off and the skid sound at 0.05. Inside the turn it should yaw 3 to 10 degrees
	/// with the marks and both looping sounds on, and past point 30 all of these should be off
	/// again.
	/// </summary>
	[Fact]
	public void Inner_cube_follows_the_lane_and_turns_with_skid_marks_and_sounds ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		RaceScene race = new RaceScene ();
		Scene scene = new Scene ();
		InnerCubeRotPosManagerCS cube = Add<InnerCubeRotPosManagerCS> (scene, "InnerCube");
		cube.PCAI = race.PCAI;
		cube.ParentIMove = race.PlayerMover;
		cube.RightTurnPoint1 = 10;
		cube.RightTurnPoint2 = 30;
		cube.TurningSkidMarksSound.AddComponent<AudioSource> ();
		cube.TurningSkidMarksSound2.AddComponent<AudioSource> ();
		scene.Open ();
		race.PCAI.CarLane = 1;
		Run (1f);
		Assert.True (cube.transform.localPosition.x > 8);
		Assert.False (cube.TurningSkidMarks.activeSelf || race.PCAI.AtTurn);
		Assert.Equal (0.05f, cube.TurningSkidMarksSound.GetComponent<AudioSource> ().volume);
		// Runs single frames until the mover reaches point 12. The 150-frame cap ends the loop if
		// the mover stalls, so the asserts fail instead of the test hanging.
		for (int i = 0; i < 150 && race.PlayerMover.currentPoint < 12; i++)
			Engine.RunFrame (Frame);
		Run (0.6f);
		Assert.True (cube.transform.localEulerAngles.y > 3 && cube.transform.localEulerAngles.y < 10);
		Assert.True (cube.TurningSkidMarks.activeSelf && race.PCAI.AtTurn);
		Assert.True (cube.TurningSkidMarksSound.activeSelf && cube.TurningSkidMarksSound2.activeSelf);
		Assert.True (cube.TurningSkidMarksSound.GetComponent<AudioSource> ().loop);
		// Runs single frames in the same way until the mover is past point 30, the end of the
		// turn.
		for (int i = 0; i < 150 && race.PlayerMover.currentPoint <= 30; i++)
			Engine.RunFrame (Frame);
		Run (Frame);
		Assert.False (cube.TurningSkidMarks.activeSelf || cube.TurningSkidMarksSound.activeSelf || race.PCAI.AtTurn);
		// Pausing is expected to silence the skid sound on the next frame.
		PlayerPrefs.SetInt ("IS_PAUSED", 1);
		Run (Frame);
		Assert.Equal (0, cube.TurningSkidMarksSound.GetComponent<AudioSource> ().volume);
	}

	/// <summary>
	/// A shake of 0.3 is expected to run out within the next 0.4 s, after which the position and
	/// the 10, 20, 30 angles are back. Under IS_PAUSED a fresh shake of 0.6 is zeroed on the very
	/// next frame and the position is held.
	/// </summary>
	[Fact]
	public void Shaker_puts_the_object_back_once_the_shake_has_run_out ()
	{
		Scene scene = new Scene ();
		ShakerCS shaker = scene.Root ("Lens").AddComponent<ShakerCS> ();
		shaker.LocalPosition = new Vector3 (1, 2, 3);
		shaker.transform.localPosition = shaker.LocalPosition;
		shaker.transform.localEulerAngles = new Vector3 (10, 20, 30);
		shaker.shake = 0.3f;
		scene.Open ();
		Run (Frame);
		Assert.NotEqual (shaker.LocalPosition, shaker.transform.localPosition);
		Run (0.4f);
		Assert.Equal (shaker.LocalPosition, shaker.transform.localPosition);
		Assert.True (Vector3.Distance (new Vector3 (10, 20, 30), shaker.transform.localEulerAngles) < 0.01f);
		shaker.shake = 0.6f;
		PlayerPrefs.SetInt ("IS_PAUSED", 1);
		Run (Frame);
		Assert.Equal (0, shaker.shake);
		Assert.Equal (shaker.LocalPosition, shaker.transform.localPosition);
	}

	/// <summary>
	/// Gives the manager's object a hoMove at speed 150 along a straight 1000 units long, plus an
	/// AudioSource, and returns that source as the engine sound.
	/// </summary>
	static AudioSource EngineSound (MonoBehaviour manager)
	{
		hoMove mover = manager.gameObject.AddComponent<hoMove> ();
		mover.waypoints = new [] { Vector3.zero, new Vector3 (0, 0, 1000) };
		mover.speed = 150;
		return manager.gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Pitch is expected to be 1 on the first frame and between 0.9 and 0.99 after about 5.2 s, for
	/// both the old manager and the CS one.
	/// </summary>
	[Fact]
	public void Engine_sound_pitch_follows_speed_and_volume_follows_the_flags ()
	{
		PlayerPrefs.SetInt ("SOUND", 1);
		Scene scene = new Scene ();
		PlayerCarSoundManager old = scene.Root ("Car1").AddComponent<PlayerCarSoundManager> ();
		PlayerCarSoundManagerCS cs = scene.Root ("Car2").AddComponent<PlayerCarSoundManagerCS> ();
		old.CarSound = EngineSound (old);
		cs.CarSound = EngineSound (cs);
		LowHealthBeepManager beep = scene.Root ("Beep").AddComponent<LowHealthBeepManager> ();
		beep.MyAudio = beep.gameObject.AddComponent<AudioSource> ();
		beep.MinVolume = 0.1f;
		scene.Open ();
		Run (Frame);
		Assert.Equal (1, old.CarSound.pitch, 3);
		Assert.Equal (1, cs.CarSound.pitch, 3);
		Assert.Equal (1, cs.CarSound.volume);
		Assert.Equal (1, beep.MyAudio.volume);
		Run (5.2f);
		Assert.InRange (old.CarSound.pitch, 0.9f, 0.99f);
		Assert.InRange (cs.CarSound.pitch, 0.9f, 0.99f);

		// SLOW_EFFECT is expected to cut the engine volume to a third. IS_PAUSED is expected to
		// cut it to 0 while the beep drops to its MinVolume of 0.1.
		PlayerPrefs.SetInt ("SLOW_EFFECT", 1);
		Run (Frame);
		Assert.Equal (1 / 3f, old.CarSound.volume, 4);
		Assert.Equal (1 / 3f, cs.CarSound.volume, 4);
		PlayerPrefs.SetInt ("IS_PAUSED", 1);
		Run (Frame);
		Assert.Equal (0, old.CarSound.volume);
		Assert.Equal (0, cs.CarSound.volume);
		Assert.Equal (0.1f, beep.MyAudio.volume);
		// SLOW_EFFECT is still 1 here, so the old manager keeps its third. Only the CS manager is
		// expected to go silent in Level_Tutorial at time scale 0.
		PlayerPrefs.SetInt ("IS_PAUSED", 0);
		Application.loadedLevelName = "Level_Tutorial";
		Time.timeScale = 0;
		Run (Frame);
		Assert.Equal (0, cs.CarSound.volume);
		Assert.Equal (1 / 3f, old.CarSound.volume, 4);
	}

	/// <summary>
	/// After two frames at mover speed 100 the HUD should read 200MPH and cash 30 from
	/// CURRENT_CASH. Both wheels should stand at 40 degrees, the shop wheel with TyreSpeed 3 at 6,
	/// and the coin with TranslationSpeedY 2 at y 4.
	/// </summary>
	[Fact]
	public void Hud_shows_speed_and_cash_and_small_movers_turn_and_move ()
	{
		PlayerPrefs.SetInt ("CURRENT_CASH", 30);
		PlayerPrefs.SetFloat ("PlayerCarSpeed", 140);
		Scene scene = new Scene ();
		hoMove mover = scene.Root ("Mover").AddComponent<hoMove> ();
		mover.waypoints = new [] { Vector3.zero, new Vector3 (0, 0, 1000) };
		mover.speed = 100;
		DisplaySpeedCS speed = Add<DisplaySpeedCS> (scene, "Speed");
		speed.ParentIMove = mover;
		ShowCurrentCashCS cash = Add<ShowCurrentCashCS> (scene, "Cash");
		PlayerWheelSpeedManager_CS wheel = scene.Root ("Wheel").AddComponent<PlayerWheelSpeedManager_CS> ();
		wheel.PlayerMover = mover;
		WheelRotator rotator = scene.Root ("Rotator").AddComponent<WheelRotator> ();
		WheelRotatorShop shop = scene.Root ("ShopWheel").AddComponent<WheelRotatorShop> ();
		shop.TyreSpeed = 3;
		shop.gameObject.AddComponent<Animation> ();
		Translate coin = scene.Root ("Coin").AddComponent<Translate> ();
		coin.TranslationSpeedY = 2;
		distanceMeasure distance = mover.gameObject.AddComponent<distanceMeasure> ();
		OnDragBegin drag = scene.Root ("Drag").AddComponent<OnDragBegin> ();
		scene.Open ();
		// Debug.Log writes to Console.Out, so swapping the writer for two frames catches the
		// distance log. The writer is put back before any assert, so a failing assert cannot leave
		// the console captured.
		StringWriter console = new StringWriter ();
		TextWriter standard = Console.Out;
		Console.SetOut (console);
		Run (2 * Frame);
		Console.SetOut (standard);
		// Splitting on the log prefix and parsing the first line of the last piece gives the
		// latest distance, expected to equal speed 100 times two frames of Frame seconds.
		string[] printed = console.ToString ().Split ("Total Distance... ");
		Assert.Equal (200 * Frame, float.Parse (printed [printed.Length - 1].Split ('\n') [0]), 3);
		Assert.Equal ("200MPH", speed.MyText.text);
		Assert.Equal ("30", cash.CashText.text);
		Assert.Equal (40, wheel.transform.localEulerAngles.x, 2);
		Assert.Equal (40, rotator.transform.localEulerAngles.x, 2);
		Assert.Equal (6, shop.transform.localEulerAngles.x, 2);
		Assert.Equal (4, coin.transform.position.y, 3);
		shop.PlayTyreRotatingAnim ();
		Assert.True (shop.GetComponent<Animation> ().IsPlaying ("TyreRotAnim"));
		// Execute returns true only when an enabled IBeginDragHandler on the object received the
		// event, and drag.temp is expected to be 1 afterwards.
		Assert.True (ExecuteEvents.Execute (drag.gameObject, new PointerEventData (), ExecuteEvents.beginDragHandler));
		Assert.Equal (1, drag.temp);

		// At speed 400 and half time scale the display should read 380MPH while the coin stays at
		// y 4.
		mover.speed = 400;
		Time.timeScale = 0.5f;
		Run (Frame);
		Assert.Equal ("380MPH", speed.MyText.text);
		Assert.Equal (4, coin.transform.position.y, 3);
		Quaternion turned = wheel.transform.localRotation;
		Time.timeScale = 0;
		Run (Frame);
		// Equals compares the quaternion's fields exactly, so any turn at all at time scale 0,
		// however small, fails the test.
		Assert.Equal (turned, wheel.transform.localRotation);
	}

	/// <summary>
	/// startSize is expected to equal speed / 50 capped at 2: 25 gives 0.5, 99 gives 1.98, and 100
	/// or more gives 2. Because the speeds rise, the check against last also shows that the size
	/// never falls.
	/// </summary>
	[Fact]
	public void Dust_size_rises_steadily_with_speed_up_to_two ()
	{
		Scene scene = new Scene ();
		GameObject dust = scene.Root ("Dust");
		dust.AddComponent<ParticleSystem> ();
		DustIntensityManager manager = dust.AddComponent<DustIntensityManager> ();
		manager.PlayerHomove = dust.AddComponent<hoMove> ();
		manager.PlayerHomove.waypoints = new [] { Vector3.zero, Vector3.forward };
		scene.Open ();
		float last = -1;
		foreach (float speed in new [] { 0f, 25f, 50f, 99f, 100f, 101f, 150f })
		{
			manager.PlayerHomove.speed = speed;
			Run (Frame);
			Assert.Equal (Math.Min (speed / 50, 2), manager.PS.startSize, 4);
			Assert.True (manager.PS.startSize >= last);
			last = manager.PS.startSize;
		}
	}
}
