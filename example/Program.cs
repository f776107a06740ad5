using System;
using UnityEngine;

/// <summary>
/// Runs one race of Level1 on the engine stand-in: a few scripted swipes, a fuel and a cash
/// pickup and a hit on the rival, printing what the HUD shows as it changes until the race ends.
/// </summary>
public static class Program
{
	const float Frame = 1f / 30;

	public static void Main ()
	{
		Engine.Reset (1);
		RaceScene race = new RaceScene ("Level1");
		var script = new (float At, string What, Action Do)[] {
			(4f, "swipe right", () => Scene.Swipe (120, 0)),
			(6f, "swipe left", () => Scene.Swipe (-120, 0)),
			(7f, "fuel pickup", () => Engine.Collide (race.PlayerBody, race.FuelPickUp)),
			(8f, "cash pickup", () => Engine.Collide (race.PlayerBody, race.CashPickUp)),
			(9f, "rival hit", () => Engine.Collide (race.PlayerBody, race.RivalCar)),
		};
		int next = 0;
		string shown = "";
		float printed = -10;
		while (!race.GMCS.Level_Complete_Screen && !race.GMCS.Level_Failed_Screen && Time.time < 120) {
			if (next < script.Length && Time.time >= script [next].At) {
				Console.WriteLine ("{0,6:F1} s  > {1}", Time.time, script [next].What);
				script [next++].Do ();
			}
			Engine.RunFrame (Frame);
			string hud = string.Format ("lap {0}  health {1}  cash {2}", race.LapText.text, race.HealthText.text, race.CashText.text);
			if (hud != shown || Time.time - printed >= 2) {
				Console.WriteLine ("{0,6:F1} s  {1}  {2,7}  fuel {3,4}  lane {4,2}", Time.time, hud, race.SpeedText.text, race.FuelText.text, race.PCAI.CarLane);
				shown = hud;
				printed = Time.time;
			}
		}
		Console.WriteLine (race.GMCS.Level_Complete_Screen ? "Level complete" : "Level failed: " + PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
	}
}
