// Stand-in for the in-app billing plug-in: no store is reached and every purchase answers not
// paid. buyProduct raises the verification event on the next frame, as the store's answer
// would come back, and a new INABResult's code is NOT_PAID. Only a test's own call to
// AnswerPaidForTest makes it say OK.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum INABResponse { NOT_PAID, OK }

public class INABResult
{
	public INABResponse code = INABManager.answer;
}

public class INABPurchase
{
}

public static class INABManager
{
	internal static INABResponse answer = INABResponse.NOT_PAID;
	static INABSListener listener;

	public static void initialize (string publicKey)
	{
		if (!listener) {
			INABSListener.pending.Clear ();
			listener = new GameObject ("INABSListener").AddComponent<INABSListener> ();
		}
	}

	public static void buyProduct (string sku)
	{
		INABSListener.pending.Add (sku);
	}

	/// <summary>
	/// For tests only: makes the stand-in answer paid (or not paid again).
	/// </summary>
	public static void AnswerPaidForTest (bool paid)
	{
		answer = paid ? INABResponse.OK : INABResponse.NOT_PAID;
	}
}

public class INABSListener : MonoBehaviour
{
	internal static readonly List<string> pending = new List<string> ();

	public static event Action<string, string> veryficationEvent;

	void Update ()
	{
		string[] skus = pending.ToArray ();
		pending.Clear ();
		foreach (string sku in skus) {
			if (veryficationEvent != null)
				veryficationEvent (sku, "");
		}
	}
}
