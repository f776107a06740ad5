// Stand-in for the Unity engine: time, input, PlayerPrefs held in memory, Application (scene
// loads, URLs and quitting are recorded so they can be read back), Screen, SleepTimeout, GUI and
// Debug.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static double timeAsDouble { get; private set; }
		public static float time { get { return (float)timeAsDouble; } }

		internal static void Advance (float seconds)
		{
			deltaTime = seconds * timeScale;
			timeAsDouble += deltaTime;
		}

		internal static void Reset ()
		{
			timeScale = 1f;
			deltaTime = 0f;
			timeAsDouble = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;

		public Touch (TouchPhase phase, Vector2 position)
		{
			this.phase = phase;
			this.position = position;
		}
	}

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];

		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}

		public static bool GetKeyDown (string name)
		{
			return keysDown.Any (k => string.Equals (k.ToString (), name, StringComparison.OrdinalIgnoreCase));
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	/// <summary>
	/// A scene load that takes two seconds of real time, whatever the time scale.
	/// </summary>
	public class AsyncOperation
	{
		internal string levelName;
		public float progress { get; internal set; }
		public bool isDone { get { return progress >= 1f; } }
	}

	public static class Application
	{
		static readonly List<AsyncOperation> loading = new List<AsyncOperation> ();

		/// <summary>
		/// The open scene; the engine's part sets it when it builds a level's objects.
		/// </summary>
		public static string loadedLevelName = "";
		public static readonly List<string> levelsLoaded = new List<string> ();
		public static readonly List<string> openedURLs = new List<string> ();
		public static bool quitRequested { get; private set; }

		/// <summary>
		/// Only records the name. Unlike Unity, no scene is replaced and loadedLevelName is left as
		/// it was.
		/// </summary>
		public static void LoadLevel (string name)
		{
			levelsLoaded.Add (name);
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation op = new AsyncOperation { levelName = name };
			loading.Add (op);
			return op;
		}

		public static void OpenURL (string url)
		{
			openedURLs.Add (url);
		}

		public static void Quit ()
		{
			quitRequested = true;
		}

		internal static void AdvanceLoads (float seconds)
		{
			foreach (AsyncOperation op in loading.ToList ()) {
				op.progress = Math.Min (1f, op.progress + seconds / 2f);
				if (op.isDone) {
					loading.Remove (op);
					levelsLoaded.Add (op.levelName);
				}
			}
		}

		internal static void Reset ()
		{
			loading.Clear ();
			loadedLevelName = "";
			levelsLoaded.Clear ();
			openedURLs.Clear ();
			quitRequested = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields starting at 1280 by 720 that any code may overwrite, whereas Unity's
		/// Screen.width and Screen.height are read-only and report the real display.
		/// </summary>
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing: there is no renderer.
		/// </summary>
		public static void Label (Rect position, string text)
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}
}
