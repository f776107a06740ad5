using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's part of the engine: objects are built inactive and wired as a level's scene has
/// them, every inspector slot for art, sounds and texts left empty gets a blank placeholder,
/// and Open then wakes them all, as loading the scene does.
/// </summary>
public class Scene
{
	readonly List<GameObject> roots = new List<GameObject> ();

	public GameObject Root (string name, string tag = "Untagged")
	{
		GameObject go = new GameObject (name) { tag = tag };
		go.SetActive (false);
		roots.Add (go);
		return go;
	}

	public static GameObject Child (GameObject parent, string name, string tag = "Untagged")
	{
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static Text Label (GameObject parent, string name)
	{
		return Child (parent, name).AddComponent<Text> ();
	}

	/// <summary>
	/// Gives each public GameObject, Text, AudioClip, Material or Sprite field of the script that
	/// is still empty a blank placeholder: an inactive child object named after the field.
	/// </summary>
	public static T Fill<T> (T script) where T : Component
	{
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue (script) != null)
				continue;
			if (field.FieldType == typeof (GameObject)) {
				GameObject go = Child (script.gameObject, field.Name);
				go.SetActive (false);
				field.SetValue (script, go);
			} else if (field.FieldType == typeof (Text)) {
				field.SetValue (script, Label (script.gameObject, field.Name));
			} else if (typeof (UnityEngine.Object).IsAssignableFrom (field.FieldType) && !typeof (Component).IsAssignableFrom (field.FieldType)) {
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (field.FieldType);
				asset.name = field.Name;
				field.SetValue (script, asset);
			}
		}
		return script;
	}

	/// <summary>
	/// Wakes the scene's objects in the order they were built.
	/// </summary>
	public void Open ()
	{
		foreach (GameObject go in roots)
			go.SetActive (true);
	}

	/// <summary>
	/// A swipe by one finger over three frames: down at the screen's centre, moved by (dx, dy),
	/// lifted.
	/// </summary>
	public static void Swipe (float dx, float dy, float frame = 1f / 30)
	{
		Vector2 from = new Vector2 (Screen.width / 2, Screen.height / 2);
		Engine.RunFrame (frame, new [] { new Touch (TouchPhase.Began, from) });
		Engine.RunFrame (frame, new [] { new Touch (TouchPhase.Moved, new Vector2 (from.x + dx, from.y + dy)) });
		Engine.RunFrame (frame, new [] { new Touch (TouchPhase.Ended, new Vector2 (from.x + dx, from.y + dy)) });
	}
}
