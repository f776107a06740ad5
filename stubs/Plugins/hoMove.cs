// Stand-in for the waypoint mover plug-in (hoMove, and iMove, which moves the same way): it
// carries its transform round a looped list of waypoints at speed units per second, facing the
// way it goes, and counts currentPoint up as it reaches each one.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints = new Vector3[0];
	public float speed = 10f;
	public int currentPoint;
	bool moving;

	void Start ()
	{
		StartMove ();
	}

	/// <summary>
	/// Puts the transform on waypoint currentPoint and moves on from there.
	/// </summary>
	public void StartMove ()
	{
		transform.position = waypoints [currentPoint];
		moving = true;
	}

	public void Stop ()
	{
		moving = false;
	}

	public void ChangeSpeed (float value)
	{
		speed = value;
	}

	void Update ()
	{
		float step = speed * Time.deltaTime;
		while (moving && step > 0 && waypoints.Length > 1) {
			Vector3 next = waypoints [(currentPoint + 1) % waypoints.Length];
			float gap = Vector3.Distance (transform.position, next);
			if (gap > 0)
				transform.rotation = Quaternion.LookRotation (next - transform.position);
			if (step < gap) {
				transform.position += (next - transform.position) * (step / gap);
				step = 0;
			} else {
				transform.position = next;
				step -= gap;
				currentPoint = (currentPoint + 1) % waypoints.Length;
			}
		}
	}
}

public class iMove : hoMove
{
}
