/*
 * Turns the tyre about X by TyreSpeed degrees every frame and can replay its TyreRotAnim clip.
 */
using UnityEngine;

public class WheelRotatorShop : MonoBehaviour
{
	public float TyreSpeed;
	public bool CanRotate;
	public void PlayTyreRotatingAnim()
	{
		// Stop rewinds the clip, so it replays from its beginning.
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("TyreRotAnim");
	}
	void Awake()
	{
		CanRot ();
	}
	void Update()
	{
		transform.Rotate (TyreSpeed, 0, 0);
	}

	void CanRot()
	{
		CanRotate = true;
	}
	void CantRot()
	{
		CanRotate = false;
	}
}
