// Stand-in for the Unity engine: objects, components, the calls the engine makes by name, and
// the frame loop that drives them. No renderer, physics solver or audio mixer is rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.Destroy (obj, t);
		}

		/// <summary>
		/// Copies the object with its children and components; the copy wakes as the original was.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy (original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive (original.activeSelf);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool activeSelf_ = true;

		/// <summary>
		/// Any string is taken as a tag here; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name = "GameObject", params Type[] components)
		{
			this.name = name;
			// Of the component types passed, only RectTransform is used, to choose the kind of
			// transform; Unity adds every listed component.
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return activeSelf_; } }

		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy)
				Engine.ActiveChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				Engine.behaviours.Add (mb);
				if (activeInHierarchy)
					Engine.Wake (mb);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		/// <summary>
		/// Calls the named method on every script of this object, as the engine does; a method
		/// without a parameter also takes a message sent with a value.
		/// </summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToList ())
					received |= mb.Call (methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CopyTo (GameObject owner)
		{
			// MemberwiseClone copies fields as they are, so a copy's references still point at the
			// original's objects and it shares their lists. Unity's Instantiate remaps references
			// inside the copied hierarchy to the copies.
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set {
				if (enabled_ == value)
					return;
				enabled_ = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy)
					mb.Call (value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]> ();

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Pending { Target = this, Method = methodName, Due = Time.timeAsDouble + time, Frame = Engine.frameCount });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (i => i.Target == this);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (i => i.Target == this && i.Method == methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		internal override Component CopyTo (GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CopyTo (owner);
			c.awoken = c.started = false;
			Engine.behaviours.Add (c);
			return c;
		}

		/// <summary>
		/// Calls a method by name as the engine does: private ones and those of base classes too.
		/// Returns whether the script has such a method.
		/// </summary>
		internal bool Call (string methodName, object value = null)
		{
			string key = GetType ().FullName + "." + methodName;
			MethodInfo[] found;
			if (!methods.TryGetValue (key, out found)) {
				List<MethodInfo> list = new List<MethodInfo> ();
				for (Type t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType)
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (m => m.Name == methodName && m.GetParameters ().Length <= 1));
				methods [key] = found = list.ToArray ();
			}
			MethodInfo method = found.FirstOrDefault (m => m.GetParameters ().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault (m => m.GetParameters ().Length == 0);
			if (method == null)
				return false;
			try {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				// The script's exception leaves the frame loop here, whereas Unity logs an
				// exception thrown by a script and goes on with the frame.
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}
	}

	/// <summary>
	/// The engine's part: it runs frames with their input, hands collisions to the scripts and
	/// clears the scene for a fresh start.
	/// </summary>
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour Target;
			public Object Victim;
			public string Method;
			public double Due;
			public int Frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Pending> invokes = new List<Pending> ();
		static readonly List<Pending> destroys = new List<Pending> ();
		internal static int frameCount;

		/// <summary>
		/// Runs one frame of the given length in seconds, with the touches and keys of that frame:
		/// Start where due, Update, the Invokes that are due, LateUpdate, then the destroys.
		/// </summary>
		public static void RunFrame (float seconds, Touch[] touches = null, params KeyCode[] keysDown)
		{
			frameCount++;
			Time.Advance (seconds);
			Input.touches = touches ?? new Touch[0];
			Input.keysDown = keysDown;
			foreach (MonoBehaviour mb in behaviours.ToList ()) {
				if (mb && mb.isActiveAndEnabled && !mb.started) {
					mb.started = true;
					mb.Call ("Start");
				}
			}
			// No FixedUpdate or physics step runs in this loop, unlike Unity, and contacts come
			// only from Engine.Collide.
			foreach (MonoBehaviour mb in behaviours.ToList ()) {
				if (mb && mb.started && mb.isActiveAndEnabled)
					mb.Call ("Update");
			}
			foreach (Pending i in invokes.Where (i => i.Due <= Time.timeAsDouble && i.Frame < frameCount).OrderBy (i => i.Due).ToList ()) {
				if (invokes.Remove (i) && i.Target) {
					if (!i.Target.Call (i.Method))
						Debug.LogError ("Trying to Invoke method: " + i.Target.GetType ().Name + "." + i.Method + " couldn't be called.");
				}
			}
			foreach (MonoBehaviour mb in behaviours.ToList ()) {
				if (mb && mb.started && mb.isActiveAndEnabled)
					mb.Call ("LateUpdate");
			}
			Application.AdvanceLoads (seconds);
			foreach (Pending d in destroys.Where (d => d.Due <= Time.timeAsDouble).ToList ()) {
				destroys.Remove (d);
				DestroyNow (d.Victim);
			}
		}

		/// <summary>
		/// Hands a contact between two objects to both, as OnCollisionEnter (or OnCollisionStay);
		/// a trigger collider takes part in no collision.
		/// </summary>
		public static void Collide (GameObject a, GameObject b, bool stay = false)
		{
			// Neither a Rigidbody nor any overlap is checked. Unity reports a collision only for
			// colliders that touch where one has a non-kinematic Rigidbody. The contact point here
			// is simply the midpoint of the two positions.
			Collider ca = a.GetComponent<Collider> (), cb = b.GetComponent<Collider> ();
			if (ca.isTrigger || cb.isTrigger)
				return;
			Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
			Vector3 normal = (a.transform.position - b.transform.position).normalized;
			string message = stay ? "OnCollisionStay" : "OnCollisionEnter";
			a.SendMessage (message, new Collision (cb, point, normal), SendMessageOptions.DontRequireReceiver);
			b.SendMessage (message, new Collision (ca, point, -normal), SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Destroys every object and clears time, input, PlayerPrefs and what was recorded.
		/// </summary>
		public static void Reset (int seed = 0)
		{
			foreach (GameObject go in objects.ToList ())
				DestroyNow (go);
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			frameCount = 0;
			Time.Reset ();
			Input.touches = new Touch[0];
			Input.keysDown = new KeyCode[0];
			PlayerPrefs.DeleteAll ();
			Application.Reset ();
			AudioSource.clipsPlayed.Clear ();
			Random.InitState (seed);
		}

		internal static IEnumerable<T> All<T> ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ());
		}

		internal static void Wake (MonoBehaviour mb)
		{
			if (!mb.awoken) {
				mb.awoken = true;
				mb.Call ("Awake");
			}
			if (mb.enabled && !mb.destroyed)
				mb.Call ("OnEnable");
		}

		internal static void ActiveChanged (GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ()) {
				if (nowActive)
					Wake (mb);
				else if (mb.enabled && mb.awoken)
					mb.Call ("OnDisable");
			}
			foreach (Transform child in go.transform.children.ToList ()) {
				if (child.gameObject.activeSelf)
					ActiveChanged (child.gameObject, nowActive);
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj)
				destroys.Add (new Pending { Victim = obj, Due = Time.timeAsDouble + t });
		}

		/// <summary>
		/// Scripts get only OnDisable here and no OnDestroy, whereas Unity calls OnDestroy on each
		/// destroyed script.
		/// </summary>
		static void DestroyNow (Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				if (go.activeInHierarchy)
					ActiveChanged (go, false);
				go.destroyed = true;
				foreach (Transform child in go.transform.children.ToList ())
					DestroyNow (child.gameObject);
				go.transform.parent = null;
				foreach (Component part in go.components)
					Forget (part);
				objects.Remove (go);
			} else if (c != null) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && mb.isActiveAndEnabled)
					mb.Call ("OnDisable");
				c.gameObject.components.Remove (c);
				Forget (c);
			}
		}

		static void Forget (Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				behaviours.Remove (mb);
				invokes.RemoveAll (i => i.Target == mb);
			}
		}

		internal static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? original.name + "(Clone)" : original.name);
			copy.SetActive (false);
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where (c => !(c is Transform)))
				copy.components.Add (c.CopyTo (copy));
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform).SetActive (child.gameObject.activeSelf);
			return copy;
		}
	}
}
