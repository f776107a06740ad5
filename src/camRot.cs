using UnityEngine;

/// <summary>
/// Turns the menu camera round the bike as a finger drags across the screen. It sits on the pivot
/// at the bike that the camera hangs from, and turns only while CanTouch is set.
/// </summary>
public class camRot : MonoBehaviour
{
	public bool CanTouch;

	// Degrees turned per pixel dragged.
	public float RotationSpeed = 0.2f;

	private float LastX;

	void Update ()
	{
		if (CanTouch && Input.touchCount > 0)
		{
			Touch t = Input.GetTouch (0);
			if (t.phase == TouchPhase.Began)
			{
				LastX = t.position.x;
			}
			else if (t.phase == TouchPhase.Moved)
			{
				transform.Rotate (0, (t.position.x - LastX) * RotationSpeed, 0);
				LastX = t.position.x;
			}
		}
	}
}
