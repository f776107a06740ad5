/*
 * Each frame, rotates and moves the object by the fixed amounts in the speed fields, not scaled by
 * frame time, but only while time scale is exactly 1 and IS_PAUSED is 0.
 */
using UnityEngine;

public class Translate : MonoBehaviour {
	public float RotationSpeedX;
	public float RotationSpeedY;
	public float RotationSpeedZ;
	public float TranslationSpeedX;
	public float TranslationSpeedY;
	public float TranslationSpeedZ;
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 1 && PlayerPrefs.GetInt ("IS_PAUSED", 0) == 0) {
			transform.Rotate (RotationSpeedX, RotationSpeedY, RotationSpeedZ);
			transform.Translate (TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ);
		}
	
	}
}
