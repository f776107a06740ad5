/*
 * Builds one race level as its scene holds it. Each top-level object is made inactive through
 * Root, given its components and wired to the others, and Open at the end activates the roots in
 * the order they were built. Because nothing is active during the wiring, no Awake or OnEnable
 * runs until every reference is set, and Start waits for the first engine frame. Fill gives blank
 * placeholders only to slots the wiring leaves empty. The tutorial level swaps in SwipeCS_Tutorial
 * and a TutorialManagerNew, reached by casting the one Swiper field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One race level's objects as its scene holds them: a looped track, the player car, one rival,
/// the lap line, the game manager with its screens, the camera and the HUD. Level_Tutorial has the
/// tutorial's swipe reader and manager besides.
/// </summary>
public class RaceScene : Scene
{
	public const int TrackPoints = 60;
	public const float TrackRadius = 40f;

	/// <summary>
	/// Sixty points on a circle of radius 40 round the origin. Point 0 is (0, 0, 40), and the
	/// points turn toward +x: i = 15 gives a = π/2 and (40, 0, 0). Neighbours lie about 2π·40/60 ≈
	/// 4.2 units apart, and both movers loop over this one array.
	/// </summary>
	public readonly Vector3[] Track = new Vector3[TrackPoints];

	public readonly hoMove PlayerMover, RivalMover;
	public readonly GameObject PlayerBody, RivalCar;
	public readonly PlayerCarAI_CS PCAI;
	public readonly SwipeCS Swiper;
	public readonly LaneChangerCS LaneChanger;
	public readonly CollisionDetectorCS CDCS;
	public readonly PlayerFuelManagerCS Fuel;
	public readonly LapCountManagerCS Laps;
	public readonly Game_Manager_CS GMCS;
	public readonly TutorialManagerNew Tutorial;
	public readonly MainCamAnimationPlayerCS CamAnimation;
	public readonly ShakerCS Shaker;
	public readonly Opponent_AI Rival;
	public readonly OppOnCrashCS RivalCrash;
	public readonly ReviveCancelManagerCS Revive;
	public readonly GameObject FuelPickUp, CashPickUp;
	public readonly Text SpeedText, CashText, HealthText, FuelText, LapText;

	public RaceScene (string level = "Level1")
	{
		// Set first, so any script that reads the level name when it wakes at Open sees this
		// level.
		Application.loadedLevelName = level;
		for (int i = 0; i < TrackPoints; i++) {
			double a = 2 * System.Math.PI * i / TrackPoints;
			Track [i] = new Vector3 (TrackRadius * (float)System.Math.Sin (a), 0, TrackRadius * (float)System.Math.Cos (a));
		}

		GameObject hud = Root ("HUD");
		SpeedText = Label (hud, "Speed");
		CashText = Label (hud, "Cash");
		HealthText = Label (hud, "Health");
		FuelText = Label (hud, "Fuel");
		LapText = Label (hud, "Lap");
		Image healthBar = Child (hud, "HealthBar").AddComponent<Image> ();

		GMCS = Fill (Root ("GameManager").AddComponent<Game_Manager_CS> ());

		GameObject cam = Root ("MainCamera");
		CamAnimation = Fill (cam.AddComponent<MainCamAnimationPlayerCS> ());
		cam.AddComponent<Animation> ();
		// The lens is the enabled Camera tagged MainCamera, so Camera.main returns it. The shaker
		// sits on it, and CDCS.MainCamera gets its transform rather than the animated parent's.
		GameObject lens = Child (cam, "Lens", "MainCamera");
		lens.AddComponent<Camera> ();
		Shaker = lens.AddComponent<ShakerCS> ();

		PlayerMover = Root ("PlayerMover").AddComponent<hoMove> ();
		PlayerMover.waypoints = Track;
		GameObject playerCar = Root ("PlayerCar");
		playerCar.transform.position = Track [0];
		ObjectFollowCS follower = playerCar.AddComponent<ObjectFollowCS> ();
		follower.Object_To_Follow = PlayerMover.gameObject;
		PlayerBody = Child (playerCar, "PlayerBody", "Player");
		PlayerBody.AddComponent<Rigidbody> ().isKinematic = true;
		PlayerBody.AddComponent<BoxCollider> ();
		PlayerBody.AddComponent<Animation> ();
		LaneChanger = PlayerBody.AddComponent<LaneChangerCS> ();
		PCAI = PlayerBody.AddComponent<PlayerCarAI_CS> ();
		// The casts to SwipeCS_Tutorial below hold only because this same flag chose that type for
		// Swiper.
		bool tutorial = level == "Level_Tutorial";
		Swiper = tutorial ? PlayerBody.AddComponent<SwipeCS_Tutorial> () : PlayerBody.AddComponent<SwipeCS> ();
		CDCS = PlayerBody.AddComponent<CollisionDetectorCS> ();

		GameObject fuelBar = Child (hud, "FuelBar");
		fuelBar.AddComponent<Image> ();
		Fuel = fuelBar.AddComponent<PlayerFuelManagerCS> ();
		Fuel.GMCS = GMCS;
		Fuel.FuelPercText = FuelText;

		Laps = Fill (Root ("LapLine").AddComponent<LapCountManagerCS> ());
		Laps.transform.position = Track [0];
		Laps.PlayerCar = PlayerBody.transform;
		Laps.GMCS = GMCS;
		Laps.LApTExt = LapText;
		Laps.MCAPCS = CamAnimation;
		Laps.FinalLap = 2;
		Laps.CanShowFireWorks = true;
		if (tutorial) {
			Tutorial = Fill (Root ("TutorialManager").AddComponent<TutorialManagerNew> ());
			Tutorial.SCST = (SwipeCS_Tutorial)Swiper;
			Laps.TMN = Tutorial;
		}
		PlayerBody.AddComponent<LaneChangeAnimSpeedManager> ().LCM = Laps;

		if (tutorial)
			PCAI.SwiperT = (SwipeCS_Tutorial)Swiper;
		else
			PCAI.Swiper2 = Swiper;
		PCAI.Lane_Changer = LaneChanger;
		PCAI.PlayerCarMover = PlayerMover;
		PCAI.CD = CDCS;
		// Fill comes after the wiring: it leaves fields already set alone and adds placeholders
		// only for slots still empty, so no spare placeholder children are left behind.
		Fill (PCAI);

		// With 50, the tutorial reader counts a sideways move beyond 1.5 × 50 = 75 pixels as a
		// lane change, and a vertical one beyond 2 × 50 = 100 as a boost or slow motion. The
		// example's 120-pixel swipes pass the sideways test.
		Swiper.swape_distt = 50;
		Swiper.MCAPCS = CamAnimation;
		Swiper.PCAICS = PCAI;
		Swiper.GMCS = GMCS;
		Fill (Swiper);

		CDCS.ParentMover = PlayerMover;
		CDCS.ParentFollower = follower;
		CDCS.GMCS = GMCS;
		CDCS.PCAI = PCAI;
		CDCS.HealthBarImg = healthBar;
		CDCS.MainCamera = lens.transform;
		CDCS.PFMCS = Fuel;
		CDCS.SCS = Shaker;
		Fill (CDCS);

		RivalMover = Root ("RivalMover").AddComponent<iMove> ();
		RivalMover.waypoints = Track;
		// The rival's mover starts on waypoint 50, where the rival is also placed, ten points
		// before the lap line at waypoint 0.
		RivalMover.currentPoint = 50;
		GameObject rival = Root ("Rival");
		rival.transform.position = Track [50];
		ObjectFollowCS rivalFollower = rival.AddComponent<ObjectFollowCS> ();
		rivalFollower.Object_To_Follow = RivalMover.gameObject;
		RivalCar = Child (rival, "RivalCar", "Opponent");
		Rival = RivalCar.AddComponent<Opponent_AI> ();
		RivalCrash = RivalCar.AddComponent<OppOnCrashCS> ();
		// Engine.Collide reads a collider on both objects, and Physics.Raycast tests only boxes,
		// so the rival needs this 2 × 2 × 4 box.
		RivalCar.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 4);
		RivalCar.AddComponent<Rigidbody> ();
		RivalCrash.ParentAI = Rival;
		RivalCrash.ParentMover = rivalFollower;
		Rival.OCM = RivalCrash;
		// Each mesh gets a default clip named after itself plus Hit, so OppCarHitAnim's Play
		// without a name has something to play.
		Rival.MyCarMesh = RivalMesh ("RivalMesh1");
		Rival.MyCarMesh2 = RivalMesh ("RivalMesh2");
		Rival.Player_Car = PlayerBody.transform;
		Rival.MYHoMove = RivalMover;
		Rival.CurrentLevel = 1;
		Rival.CarNumber = 10;
		Rival.StartingPoint = 55;
		Rival.NormalSpeed = 40;
		Rival.FastSpeed = 80;
		Rival.SecondShiftPoint = 20;
		Rival.ThirdShiftPoint = 30;
		Rival.FourthShiftPoint = 40;
		Rival.FifthShiftPoint = 45;
		Rival.SixthShiftPoint = 50;

		GameObject reviveScreen = GMCS.ReviveObjects;
		Revive = Fill (Child (reviveScreen, "ReviveCountdown").AddComponent<ReviveCancelManagerCS> ());
		Revive.MyImage = Revive.gameObject.AddComponent<Image> ();
		Revive.MyAnimator = Revive.gameObject.AddComponent<Animator> ();
		Revive.GMCS = GMCS;
		Revive.CDCS = CDCS;

		DisplaySpeedCS speed = hud.AddComponent<DisplaySpeedCS> ();
		speed.ParentIMove = PlayerMover;
		speed.MyText = SpeedText;
		hud.AddComponent<ShowCurrentCashCS> ().CashText = CashText;
		HealthPercDisp health = hud.AddComponent<HealthPercDisp> ();
		health.HealtText = HealthText;
		health.CDCS = CDCS;

		FuelPickUp = Pickup ("FuelPickUp");
		CashPickUp = Pickup ("CashPickUp");
		CashPickUp.AddComponent<Translate> ();
		// Activates the roots in build order, so Awake and OnEnable run on the HUD first and on
		// the pickups last. Children wake with their root, while Fill's GameObject placeholders,
		// made inactive, stay asleep.
		Open ();
	}

	GameObject RivalMesh (string name)
	{
		GameObject mesh = Child (RivalCar, name);
		mesh.AddComponent<Animation> ().clip = new AnimationClip { name = name + "Hit" };
		mesh.AddComponent<OppCarHitAnim> ();
		return mesh;
	}

	GameObject Pickup (string tag)
	{
		// Root keeps the pickup inactive until Open. The box collider lets Engine.Collide accept
		// it as a contact for the player.
		GameObject go = Root (tag, tag);
		go.AddComponent<BoxCollider> ();
		return go;
	}
}
