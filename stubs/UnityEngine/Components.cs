// Stand-in for the Unity engine: the built-in components the scripts use. Animation, Animator,
// AudioSource and Rigidbody record what they are asked to play or apply; Physics.Raycast tests
// rays against the box colliders of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		/// <summary>
		/// The default clip, which Play without a name plays.
		/// </summary>
		public AnimationClip clip;
		public readonly List<string> played = new List<string> ();

		/// <summary>
		/// Any name gets a fresh state here, whereas Unity gives null for a name that has no clip.
		/// </summary>
		public AnimationState this [string name]
		{
			get {
				AnimationState state;
				if (!states.TryGetValue (name, out state))
					states [name] = state = new AnimationState ();
				return state;
			}
		}

		/// <summary>
		/// Nothing ends on its own here: isPlaying holds until Stop, whereas in Unity a clip that
		/// is not looping stops when it ends.
		/// </summary>
		public bool isPlaying { get { return playing != null; } }

		public bool IsPlaying (string name)
		{
			return playing == name;
		}

		public bool Play ()
		{
			return clip != null && Play (clip.name);
		}

		/// <summary>
		/// Always returns true and records the call for any name; Unity returns false for an
		/// animation it does not have.
		/// </summary>
		public bool Play (string animation)
		{
			playing = animation;
			played.Add (animation);
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the switch is instant; Unity blends over that time.
		/// </summary>
		public void CrossFade (string animation, float fadeLength)
		{
			Play (animation);
		}

		public void Stop ()
		{
			playing = null;
		}
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public class Animator : Behaviour
	{
		public AnimatorUpdateMode updateMode;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip has this fixed length; in Unity it is the clip's own duration.
		/// </summary>
		public float length = 1f;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Every clip played, in order, by a source or at a point.
		/// </summary>
		public static readonly List<AudioClip> clipsPlayed = new List<AudioClip> ();

		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, spread, maxDistance = 500f;
		public bool loop;
		public AudioRolloffMode rolloffMode;

		public void Play ()
		{
			clipsPlayed.Add (clip);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			clipsPlayed.Add (clip);
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
		public readonly List<Vector3> forces = new List<Vector3> ();
		public readonly List<Vector3> torques = new List<Vector3> ();
		bool sleeping;

		/// <summary>
		/// Forces are only recorded and never move the body, unlike Unity.
		/// </summary>
		public void AddForce (Vector3 force)
		{
			forces.Add (force);
			sleeping = false;
		}

		public void AddForceAtPosition (Vector3 force, Vector3 position)
		{
			AddForce (force);
		}

		public void AddTorque (float x, float y, float z)
		{
			torques.Add (new Vector3 (x, y, z));
			sleeping = false;
		}

		public void Sleep ()
		{
			sleeping = true;
		}

		public bool IsSleeping ()
		{
			return sleeping;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public Collision (Collider collider, Vector3 point, Vector3 normal)
		{
			this.collider = collider;
			contacts = new [] { new ContactPoint { point = point, normal = normal } };
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest box, taken as its world-aligned bounds, that the ray enters within
		/// maxDistance; a box the ray starts inside is not hit, as in the engine.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			foreach (BoxCollider box in Engine.All<BoxCollider> ().ToList ()) {
				Vector3 c = box.transform.TransformPoint (box.center);
				Vector3 half = Vector3.Scale (box.size, box.transform.localScale) * 0.5f;
				float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
				float[] lo = { c.x - half.x, c.y - half.y, c.z - half.z }, hi = { c.x + half.x, c.y + half.y, c.z + half.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					if (Math.Abs (d [axis]) < 1e-7f) {
						if (o [axis] < lo [axis] || o [axis] > hi [axis])
							far = float.NegativeInfinity;
					} else {
						float t1 = (lo [axis] - o [axis]) / d [axis], t2 = (hi [axis] - o [axis]) / d [axis];
						near = Math.Max (near, Math.Min (t1, t2));
						far = Math.Min (far, Math.Max (t1, t2));
					}
				}
				if (near <= far && near > 0 && near <= best) {
					best = near;
					hitInfo = new RaycastHit { collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return Engine.All<Camera> ().FirstOrDefault (c => c.enabled && c.tag == "MainCamera"); }
		}
	}
}
