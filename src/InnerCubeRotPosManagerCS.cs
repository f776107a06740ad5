/*
 * Moves and turns this object in its parent's local space to follow the player car. X eases toward
 * a lane offset chosen by PCAI.CarLane. Y rotation eases toward plus or minus ChangeInYValue while
 * ParentIMove.currentPoint lies inside a configured turn range. Inside a turn it sets PCAI.AtTurn,
 * shows TurningSkidMarks and starts two looping skid sounds. Outside every range it eases back to
 * 0 three times faster and switches all of that off, while skid volume follows IS_PAUSED each
 * frame.
 */
using UnityEngine;

public class InnerCubeRotPosManagerCS : MonoBehaviour
{

	public PlayerCarAI_CS PCAI;

	public float CamPosSpeed = 2f;
	public float ChangeInXValue = 10f;
	float XposValue;
	
	public float CamRotSpeed = 2f;
	public float ChangeInYValue = 10f;
	float YrotValue;

	/// <summary>
	/// Each turn is an inclusive range of waypoint indices, from the first point to the second. The
	/// default of 1000 at both ends matches only point 1000.
	/// </summary>
	public int RightTurnPoint1 = 1000;
	public int RightTurnPoint2 = 1000;

	public int RightTurnPoint3 = 1000;
	public int RightTurnPoint4 = 1000;
	
	public int RightTurnPoint5 = 1000;
	public int RightTurnPoint6 = 1000;
	
	public int RightTurnPoint7 = 1000;
	public int RightTurnPoint8 = 1000;

	public int LeftTurnPoint1 = 1000;
	public int LeftTurnPoint2 = 1000;

	public int LeftTurnPoint3 = 1000;
	public int LeftTurnPoint4 = 1000;
	
	public int LeftTurnPoint5 = 1000;
	public int LeftTurnPoint6 = 1000;
	
	public int LeftTurnPoint7 = 1000;
	public int LeftTurnPoint8 = 1000;

	public int LeftTurnPoint9 = 1000;
	public int LeftTurnPoint10 = 1000;

	public int LeftTurnPoint11 = 1000;
	public int LeftTurnPoint12 = 1000;
	
	public int LeftTurnPoint13 = 1000;
	public int LeftTurnPoint14 = 1000;

	public hoMove ParentIMove;

	public GameObject TurningSkidMarks;

	public GameObject TurningSkidMarksSound, TurningSkidMarksSound2;


	// Use this for initialization
	void Start ()
	{
		OffSkidMarks ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Volume is set every frame: 0 while IS_PAUSED is 1 and 0.05 while it is 0; any other
		// value keeps the last volume.
		if (PlayerPrefs.GetInt ("IS_PAUSED", 0) == 1)
		{
			TurningSkidMarksSound.GetComponent<AudioSource> ().volume = 0;
			TurningSkidMarksSound2.GetComponent<AudioSource> ().volume = 0;
		}
		else if (PlayerPrefs.GetInt ("IS_PAUSED", 0) == 0)
		{
			TurningSkidMarksSound.GetComponent<AudioSource> ().volume = 0.05f;
			TurningSkidMarksSound2.GetComponent<AudioSource> ().volume = 0.05f;
		}

		// The helpers only update the cached values; they are written back here, keeping the other
		// two axes as they are.
		SetCamPosition ();
		transform.localPosition = new Vector3 (XposValue, transform.localPosition.y, transform.localPosition.z);
		SetCamRotation ();
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, YrotValue , transform.localEulerAngles.z);

	}

	void SetCamPosition ()
	{
		// Lerp by Time.deltaTime * CamPosSpeed closes a share of the remaining gap each frame. At
		// speed 2 and 0.02 s per frame that share is 4%, so the first step from 0 toward 10 gives
		// 0.4. Lane values other than 1, 0 and -1 freeze the offset.
		switch (PCAI.CarLane)
		{
		case 1:
			XposValue = Mathf.Lerp(XposValue, ChangeInXValue, Time.deltaTime * CamPosSpeed);
			break;
		case 0:
			XposValue = Mathf.Lerp(XposValue, 0, Time.deltaTime * CamPosSpeed);
			break;
		case -1:
			XposValue = Mathf.Lerp(XposValue, -ChangeInXValue, Time.deltaTime * CamPosSpeed);
			break;
		}
	}

	void PlaySkidSound1 ()
	{
		TurningSkidMarksSound.GetComponent<AudioSource> ().loop = true;
		TurningSkidMarksSound.SetActive (true);
	}
	void PlaySkidSound2 ()
	{
		TurningSkidMarksSound2.GetComponent<AudioSource> ().loop = true;
		TurningSkidMarksSound2.SetActive (true);
	}




	void ShowSkidMarks ()
	{
		PCAI.AtTurn = true;
		TurningSkidMarks.SetActive (true);

		// This runs on every frame inside a turn, so the sounds are scheduled again each frame.
		// They start only when SOUND is 1 and IS_PAUSED is 0.
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1 && PlayerPrefs.GetInt ("IS_PAUSED", 0) == 0)
		{
			Invoke("PlaySkidSound1",0);
			Invoke("PlaySkidSound2",0.5f);
		}
	}

	void OffSkidMarks  ()
	{
		PCAI.AtTurn = false;
		TurningSkidMarks.SetActive (false);

		// CancelInvoke with no arguments drops every pending call on this component, including the
		// skid sounds scheduled by ShowSkidMarks.
		CancelInvoke ();

		TurningSkidMarksSound.GetComponent<AudioSource> ().loop = false;
		TurningSkidMarksSound2.GetComponent<AudioSource> ().loop = false;
		
		TurningSkidMarksSound.SetActive (false);
		TurningSkidMarksSound2.SetActive (false);
	}

	void SetCamRotation ()
	{
		// Ranges are tested in order, right turns first, and the first match wins, so overlapping
		// ranges resolve to the earlier one.
		if (ParentIMove.currentPoint >= RightTurnPoint1 && ParentIMove.currentPoint <= RightTurnPoint2)
		{
			YrotValue = Mathf.Lerp (YrotValue, ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= RightTurnPoint3 && ParentIMove.currentPoint <= RightTurnPoint4)
		{
			YrotValue = Mathf.Lerp (YrotValue, ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= RightTurnPoint5 && ParentIMove.currentPoint <= RightTurnPoint6)
		{
			YrotValue = Mathf.Lerp (YrotValue, ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= RightTurnPoint7 && ParentIMove.currentPoint <= RightTurnPoint8)
		{
			YrotValue = Mathf.Lerp (YrotValue, ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint1 && ParentIMove.currentPoint <= LeftTurnPoint2)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint3 && ParentIMove.currentPoint <= LeftTurnPoint4)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint5 && ParentIMove.currentPoint <= LeftTurnPoint6)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint7 && ParentIMove.currentPoint <= LeftTurnPoint8)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint9 && ParentIMove.currentPoint <= LeftTurnPoint10)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint11 && ParentIMove.currentPoint <= LeftTurnPoint12)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else if (ParentIMove.currentPoint >= LeftTurnPoint13 && ParentIMove.currentPoint <= LeftTurnPoint14)
		{
			YrotValue = Mathf.Lerp (YrotValue, -ChangeInYValue, Time.deltaTime * CamRotSpeed);
			ShowSkidMarks ();
		}
		else
		{
			// Straightening uses three times CamRotSpeed, and OffSkidMarks runs on every frame
			// outside a turn.
			YrotValue = Mathf.Lerp (YrotValue, 0, Time.deltaTime * CamRotSpeed * 3f);
			OffSkidMarks ();
		}
	}
}
