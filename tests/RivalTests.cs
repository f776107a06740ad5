/*
 * Drives the rival cars through scripted frames on the test engine and checks what can be
 * observed: the pattern rival stays hidden until it starts, then holds a lane, shifts and plays
 * hit animations; the jump-ahead rival is built by hand in NewRival; crashes and revives are also
 * covered. Each fact sets PlayerPrefs before the first Run, because the lane and shift points it
 * asserts come from those values. Run advances simulated time in seconds or in multiples of Frame.
 * Place and Pass set waypoint indices directly, so a fact can force the rival to be overtaken
 * without real driving.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RivalTests : EngineTest
{
	[Fact]
	public void Pattern_rival_runs_hidden_to_its_start_takes_its_lane_shifts_and_shows_a_hit ()
	{
		// OPPONENT_CAR is set before the scene is built; with 1 the hit plays on MyCarMesh, while
		// the level-three fact uses 2 and sees MyCarMesh2 animate instead.
		PlayerPrefs.SetInt ("OPPONENT_CAR", 1);
		RaceScene race = new RaceScene ();
		Opponent_AI rival = race.Rival;
		rival.CarNumber = 12;
		// The pattern Game_Manager_CS.Awake picked; pattern 3 puts car 12 of level 1 in lane 1.
		PlayerPrefs.SetInt ("CARS_PATTERN", 3);
		Transform player = new GameObject ("Player").transform;
		player.position = new Vector3 (0, 0, 1000);
		rival.Player_Car = player;
		// After one frame the rival is still in its hidden start run: trigger collider, no
		// gravity, mesh hidden and mover speed 80.
		Run (Frame);
		Assert.True (race.RivalCar.GetComponent<BoxCollider> ().isTrigger);
		Assert.False (race.RivalCar.GetComponent<Rigidbody> ().useGravity || rival.MyCarMesh.activeSelf);
		Assert.Equal (80, race.RivalMover.speed);
		Assert.Equal (4, rival.FirstShiftPoint);
		Assert.Equal (1, rival.CarLane);
		// Lane 1 puts the car at local x 4.7; the level-three fact shows lane -1 at -4.7.
		Assert.Equal (4.7f, race.RivalCar.transform.localPosition.x, 3);
		// Three seconds later the rival has started: its collider is solid, only the first mesh
		// shows and the mover has dropped to 40.
		Run (3f);
		Assert.False (race.RivalCar.GetComponent<BoxCollider> ().isTrigger);
		Assert.True (rival.MyCarMesh.activeSelf && !rival.MyCarMesh2.activeSelf);
		Assert.Equal (40, race.RivalMover.speed);

		player.position = race.RivalCar.transform.position + race.RivalCar.transform.forward * 20;
		Run (Frame);
		player.position = new Vector3 (0, 0, 1000);
		Run (1f);
		// The player was ahead for a single frame, yet after one second the mover has not reached
		// point 4; two more frames bring it to 4 or 5, so the shift lands just over a second after
		// the player was seen.
		Assert.NotInRange (race.RivalMover.currentPoint, 4, 5);
		Run (2 * Frame);
		Assert.InRange (race.RivalMover.currentPoint, 4, 5);
		// The carrier lands with the mover instead of sliding after it.
		Transform carrier = race.RivalCar.transform.parent;
		Assert.InRange (Vector3.Distance (carrier.position, race.RivalMover.transform.position), 0, 2);
		// With the player held 20 units ahead for 1.1 s, the mover shifts again, into points 20 to
		// 22, and the carrier still stays within 2 units of it.
		player.position = race.RivalCar.transform.position + race.RivalCar.transform.forward * 20;
		Run (1.1f);
		Assert.InRange (race.RivalMover.currentPoint, 20, 22);
		Assert.InRange (Vector3.Distance (carrier.position, race.RivalMover.transform.position), 0, 2);

		// The collision clears the crash component's first-hit flag, starts RivalMesh1Hit on
		// MyCarMesh and leaves the OppCarHitAnim Test flag false.
		Engine.Collide (race.PlayerBody, race.RivalCar);
		Run (Frame);
		Assert.False (race.RivalCrash.Play_First_Hit_Animation);
		Assert.True (rival.MyCarMesh.GetComponent<Animation> ().IsPlaying ("RivalMesh1Hit"));
		Assert.False (rival.MyCarMesh.GetComponent<OppCarHitAnim> ().Test);
		Run (0.5f);
		// Half a second after the hit the car has been pushed past x 5; one second later it is
		// back at its lane x of 4.7.
		Assert.True (race.RivalCar.transform.localPosition.x > 5);
		Run (1f);
		Assert.Equal (4.7f, race.RivalCar.transform.localPosition.x, 3);
	}

	[Fact]
	public void The_race_picks_a_pattern_before_any_rival_starts ()
	{
		HashSet<int> patterns = new HashSet<int> ();
		for (int seed = 0; seed < 12; seed++)
		{
			// Each seed resets the engine's random source, so the twelve scenes give twelve
			// independent pattern draws.
			Engine.Reset (seed);
			RaceScene race = new RaceScene ();
			Run (Frame);
			patterns.Add (PlayerPrefs.GetInt ("CARS_PATTERN"));
			// With no CARS_PATTERN forced, the first shift point is 2 for every seed tried.
			Assert.Equal (2, race.Rival.FirstShiftPoint);
		}
		// More than three distinct values, all between 1 and 10, show that the pattern is drawn at
		// random and stored by the first frame.
		Assert.True (patterns.Count > 3);
		Assert.InRange (patterns.Min (), 1, 10);
		Assert.InRange (patterns.Max (), 1, 10);
	}

	[Fact]
	public void Level_three_takes_its_lane_from_the_eighteenth_table_and_mesh_two_shows_hits ()
	{
		PlayerPrefs.SetInt ("OPPONENT_CAR", 2);
		// Level 3, car 1 and pattern 4 give a first shift point of 73, an eighteenth of 53 and
		// lane -1, so the car sits at local x -4.7.
		RaceScene race = new RaceScene ("Level3");
		race.Rival.CurrentLevel = 3;
		race.Rival.CarNumber = 1;
		PlayerPrefs.SetInt ("CARS_PATTERN", 4);
		Run (Frame);
		Assert.Equal (73, race.Rival.FirstShiftPoint);
		Assert.Equal (53, race.Rival.EighteenthShiftPoint);
		Assert.Equal (-1, race.Rival.CarLane);
		Assert.Equal (-4.7f, race.RivalCar.transform.localPosition.x, 3);
		Run (0.5f);
		// OnPlayerHit is sent directly, without a collision; with OPPONENT_CAR 2 only MyCarMesh2
		// animates.
		race.RivalCar.SendMessage ("OnPlayerHit");
		Run (Frame);
		Assert.True (race.Rival.MyCarMesh2.GetComponent<Animation> ().IsPlaying ("RivalMesh2Hit"));
		Assert.False (race.Rival.MyCarMesh.GetComponent<Animation> ().isPlaying);
	}

	/// <summary>
	/// Builds a minimal jump-ahead rival: both movers share a straight track of 101 points spaced 5
	/// units apart along z, and the player's hoMove is held at speed 0 so facts move it only by
	/// index. The rival's ObjectFollowCS follows its iMove, each of the five OppCar children gets a
	/// colour manager, and the third gets a driver manager with a helmet. scene.Open is called only
	/// after all of this is wired.
	/// </summary>
	Opponent_AI_New NewRival (out hoMove player, out GameObject[] cars)
	{
		Vector3[] track = Enumerable.Range (0, 101).Select (i => new Vector3 (0, 0, 5 * i)).ToArray ();
		Scene scene = new Scene ();
		player = scene.Root ("PlayerMover").AddComponent<hoMove> ();
		player.waypoints = track;
		player.speed = 0;
		iMove mover = scene.Root ("RivalMover").AddComponent<iMove> ();
		mover.waypoints = track;
		GameObject go = scene.Root ("Rival");
		go.AddComponent<ObjectFollowCS> ().Object_To_Follow = mover.gameObject;
		Opponent_AI_New ai = go.AddComponent<Opponent_AI_New> ();
		ai.Mover = mover;
		ai.PlayerMover = player;
		ai.MyMoverTransform = mover.transform;
		ai.CarLane = 1;
		ai.MyInnerBody = Scene.Child (go, "Body").transform;
		ai.raycastObject = Scene.Child (go, "Eye");
		cars = Enumerable.Range (1, 5).Select (i => Scene.Child (ai.MyInnerBody.gameObject, "OppCar" + i)).ToArray ();
		ai.OppCar1 = cars [0];
		ai.OppCar2 = cars [1];
		ai.OppCar3 = cars [2];
		ai.OppCar4 = cars [3];
		ai.OppCar5 = cars [4];
		ai.ColManCar1 = Body (cars [0]);
		ai.ColManCar2 = Body (cars [1]);
		ai.ColManCar3 = Driver (cars [2]);
		ai.ColManCar4 = Body (cars [3]);
		ai.ColManCar5 = Body (cars [4]);
		scene.Open ();
		return ai;
	}

	/// <summary>
	/// Gives the car a MeshRenderer for its body colour manager to recolour.
	/// </summary>
	static OppCarColorManagerCS Body (GameObject car)
	{
		car.AddComponent<MeshRenderer> ();
		return Scene.Fill (car.AddComponent<OppCarColorManagerCS> ());
	}

	/// <summary>
	/// The driver car uses skinned renderers for both body and helmet, and the colour fact compares
	/// their materials.
	/// </summary>
	static DriverColorManagerOpp Driver (GameObject car)
	{
		car.AddComponent<SkinnedMeshRenderer> ();
		DriverColorManagerOpp driver = car.AddComponent<DriverColorManagerOpp> ();
		driver.HelmetRenderer = Scene.Child (car, "Helmet").AddComponent<SkinnedMeshRenderer> ();
		return Scene.Fill (driver);
	}

	static void Place (Opponent_AI_New ai, int point)
	{
		// The mover is stopped, moved to the new index and restarted, in that order, so it moves
		// on from the given point.
		ai.Mover.Stop ();
		ai.Mover.currentPoint = point;
		ai.Mover.StartMove ();
	}

	/// <summary>
	/// The player reaches point, one ahead of the rival, stays there three frames and drives on to
	/// the next point.
	/// </summary>
	static void Pass (Opponent_AI_New ai, hoMove player, int point)
	{
		Place (ai, point - 1);
		player.currentPoint = point;
		Run (3 * Frame);
		player.currentPoint = point + 1;
		Run (Frame);
	}

	[Fact]
	public void Jump_ahead_rival_jumps_when_passed_wraps_slows_and_shows_its_model ()
	{
		PlayerPrefs.SetInt ("OPPONENT_CAR", 3);
		Opponent_AI_New ai = NewRival (out hoMove player, out GameObject[] cars);
		// Before any frame the rival already sits in lane 1 (x 4.7) at point 20 with speed 60.
		Assert.Equal (4.7f, ai.MyInnerBody.localPosition.x);
		Assert.Equal (20, ai.Mover.currentPoint);
		Assert.Equal (60, ai.Mover.speed);
		Run (Frame);
		// All five models start hidden; after one second, with OPPONENT_CAR 3, only OppCar3 is
		// shown.
		Assert.DoesNotContain (cars, c => c.activeSelf);
		Run (1f);
		Assert.Equal (new [] { false, false, true, false, false }, cars.Select (c => c.activeSelf));

		// Passed at 30, the rival jumps to 69 and its follower is switched off; it is on again 1.6
		// s later.
		Pass (ai, player, 30);
		Assert.Equal (69, ai.Mover.currentPoint);
		Assert.False (ai.GetComponent<ObjectFollowCS> ().enabled);
		Run (1.6f);
		Assert.True (ai.GetComponent<ObjectFollowCS> ().enabled);
		Pass (ai, player, 70);
		// Passed at 70, the rival wraps round the 101-point track to 9.
		Assert.Equal (9, ai.Mover.currentPoint);
		Run (1.6f);
		PlayerPrefs.SetInt ("FINAL_LAP", 1);
		Pass (ai, player, 70);
		// With FINAL_LAP set, a pass at 70 no longer wraps and the rival stays at 69 or 70, while
		// a pass at 20 still jumps it to 59.
		Assert.InRange (ai.Mover.currentPoint, 69, 70);
		Pass (ai, player, 20);
		Assert.Equal (59, ai.Mover.currentPoint);

		// An Opponent-tagged box 5 units ahead of the eye slows the rival from 60 to 50; the lower
		// speed holds about five seconds after the box is destroyed, then goes back to 60.
		GameObject ahead = new GameObject ("Ahead") { tag = "Opponent" };
		ahead.AddComponent<BoxCollider> ().size = new Vector3 (4, 4, 4);
		ahead.transform.position = ai.raycastObject.transform.position + new Vector3 (0, 2, 5);
		Run (Frame);
		Assert.Equal (50, ai.Mover.speed);
		Object.Destroy (ahead);
		Run (4.8f);
		Assert.Equal (50, ai.Mover.speed);
		Run (0.3f);
		Assert.Equal (60, ai.Mover.speed);

		ai.GetComponent<ObjectFollowCS> ().enabled = false;
		// With REVIVED_NOW set, the disabled follower is back on within 0.15 s.
		PlayerPrefs.SetInt ("REVIVED_NOW", 1);
		Run (0.15f);
		Assert.True (ai.GetComponent<ObjectFollowCS> ().enabled);
	}

	[Fact]
	public void Rival_is_knocked_away_by_lane_shoved_on_a_crash_and_reset_on_revive ()
	{
		RaceScene race = new RaceScene ();
		Run (Frame);
		Transform car = race.RivalCar.transform;
		Vector3 rest = car.localPosition;
		// Each lane knocks the car a different way: lane -1 moves it left and lane 1 moves it
		// right by more than 2, while lane 0 lifts it by more than 1. In every case it is back
		// exactly at rest 1.1 s later.
		foreach (int lane in new [] { -1, 0, 1 })
		{
			race.Rival.CarLane = lane;
			race.RivalCar.SendMessage ("OnPlayerHit");
			Run (0.5f);
			Vector3 moved = car.localPosition - rest;
			Assert.True (lane == 0 ? moved.y > 1 : moved.x * lane > 2);
			Run (1.1f);
			Assert.Equal (rest, car.localPosition);
		}

		// A crash disables the parent mover, freezes only Y, sets the mass to 200 and applies two
		// forces: 100000 along forward and 50000 sideways.
		race.RivalCar.SendMessage ("OnPlayerCrash");
		Rigidbody body = race.RivalCar.GetComponent<Rigidbody> ();
		Assert.False (race.RivalCrash.ParentMover.enabled);
		Assert.Equal (RigidbodyConstraints.FreezePositionY, body.constraints);
		Assert.Equal (200, body.mass);
		Assert.Equal (2, body.forces.Count);
		Assert.Equal (100000, Vector3.Dot (body.forces [0], car.forward), 0);
		Assert.Equal (50000, System.Math.Abs (Vector3.Dot (body.forces [1], car.right)), 0);

		// A revive re-enables the mover, freezes every axis and sets the mass back to 0.01.
		PlayerPrefs.SetInt ("REVIVED_NOW", 1);
		Run (0.15f);
		Assert.True (race.RivalCrash.ParentMover.enabled);
		Assert.Equal (RigidbodyConstraints.FreezeAll, body.constraints);
		Assert.Equal (0.01f, body.mass);
	}

	[Fact]
	public void Rival_colours_never_repeat_and_the_helmet_matches_the_driver ()
	{
		Opponent_AI_New ai = NewRival (out hoMove player, out GameObject[] cars);
		MeshRenderer body = cars [0].GetComponent<MeshRenderer> ();
		SkinnedMeshRenderer driver = cars [2].GetComponent<SkinnedMeshRenderer> ();
		HashSet<Material> bodies = new HashSet<Material> (), drivers = new HashSet<Material> ();
		// Over sixty draws each material must change from the previous one and the helmet must
		// share the driver's material; only six distinct materials ever appear for each.
		for (int i = 0; i < 60; i++)
		{
			Material lastBody = body.material, lastDriver = driver.material;
			ai.ColManCar1.ChooseRandomColor ();
			ai.ColManCar3.ChooseRandomColor ();
			Assert.NotSame (lastBody, body.material);
			Assert.NotSame (lastDriver, driver.material);
			Assert.Same (driver.material, ai.ColManCar3.HelmetRenderer.material);
			bodies.Add (body.material);
			drivers.Add (driver.material);
		}
		Assert.Equal (6, bodies.Count);
		Assert.Equal (6, drivers.Count);
	}
}
