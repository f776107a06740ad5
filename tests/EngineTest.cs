using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

// The engine's state is global, as it is in the engine, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine: no objects, empty PlayerPrefs, nothing recorded.
/// </summary>
public abstract class EngineTest
{
	protected const float Frame = 1f / 30;

	protected EngineTest ()
	{
		Engine.Reset ();
		AdsManager.SharedObject ().calls.Clear ();
		HeyzapAds.calls.Clear ();
		SocialNetworks.shared.Clear ();
		INABManager.AnswerPaidForTest (false);
		MediationADS.FIRSTTIME = true;
		PlayerCarAI_CS.counter = 0;
	}

	/// <summary>
	/// Runs frames for the given real seconds.
	/// </summary>
	protected static void Run (float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt (seconds / Frame); i++)
			Engine.RunFrame (Frame);
	}

	protected static GameObject[] Clones (string name)
	{
		return Engine.objects.Where (o => o.name == name + "(Clone)").ToArray ();
	}

	protected static bool Played (string clip)
	{
		return AudioSource.clipsPlayed.Any (c => c.name == clip);
	}
}
