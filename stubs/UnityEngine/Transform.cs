// Stand-in for the Unity engine: Transform, with its parent and children, local and world
// position and rotation, and RectTransform for UI objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as in the engine.
		/// </summary>
		public Transform parent
		{
			get { return parent_; }
			// localScale is left untouched, so the world scale changes with the new parent's
			// scale; Unity keeps the world scale as well.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_ != null)
					parent_.children.Remove (this);
				parent_ = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint (localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse (parent_.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parent_ == null ? p : parent_.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			if (parent_ != null)
				point = parent_.InverseTransformPoint (point);
			Vector3 p = Quaternion.Inverse (localRotation) * (point - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void Translate (float x, float y, float z)
		{
			position += TransformDirection (new Vector3 (x, y, z));
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}

	/// <summary>
	/// Adds nothing to Transform, unlike Unity's RectTransform, which carries anchors, a pivot and
	/// a size.
	/// </summary>
	public class RectTransform : Transform
	{
	}
}
