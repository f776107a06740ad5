/*
 * Runs an opponent car that moves along a waypoint track through an iMove mover, while an
 * ObjectFollowCS component keeps the object on that mover. Awake sets the speed, the starting
 * waypoint, the color and the lane offset. Start hides every car body and, one second later, shows
 * the one picked by the saved OPPONENT_CAR value. Each frame, Update slows the car when another
 * Opponent is ahead. It also jumps the car forward by ForwardShiftValue waypoints once the player
 * passes it, and EnableFollow later re-arms both behaviours.
 */
using UnityEngine;

public class Opponent_AI_New : MonoBehaviour {

	public int MaxWayPointNumber=101;
	public int StartingPoint=20;
	
	public float NormalSpeed = 60;
	
	public int ForwardShiftValue = 40;
	
	public int ShiftingStopThreshold = 40;

	public iMove Mover;
	public hoMove PlayerMover;

	public Transform MyMoverTransform; 

	public int CarLane;
	public Transform MyInnerBody;

	private bool Delay = false;
	private bool Delay2 = false;
	private bool NormalSpeedDelay = false;

	public GameObject OppCar1;
	public GameObject OppCar2;
	public GameObject OppCar3;
	public GameObject OppCar4;
	public GameObject OppCar5;

	public OppCarColorManagerCS ColManCar1;
	public OppCarColorManagerCS ColManCar2;
	public DriverColorManagerOpp ColManCar3;
	public OppCarColorManagerCS ColManCar4;
	public OppCarColorManagerCS ColManCar5;

	public GameObject raycastObject;
	private float SlowSpeed;
	private bool CheckingDelay = false;


	private void Awake () {
		Mover.speed = NormalSpeed;
		Mover.currentPoint = StartingPoint;
		ChooseRandomColor();
		
		
		// CarLane picks a sideways offset of -4.7, 0 or 4.7 for the inner body; any other value
		// leaves the body where it is.
		switch(CarLane){
		case -1:
			MyInnerBody.localPosition = new Vector3(-4.7f,0,0);
			break;
		case 0:
			MyInnerBody.localPosition = new Vector3(0,0,0);
			break;
		case 1:
			MyInnerBody.localPosition = new Vector3(4.7f,0,0);
			break;
		}
		
	}

	// Use this for initialization
	void Start () {
		DisableAllCars();
		Invoke("ActivateAcquiredCar",1f);

		// SlowSpeed is worked out only once, here, so a NormalSpeed of 60 gives 50, and later
		// changes to NormalSpeed don't update it.
		SlowSpeed = NormalSpeed - 10;
	}

	private void NormalSpeedBoolFalse (){
		NormalSpeedDelay = false;
	}
	
	public void IncreaseShiftValue (){
		ForwardShiftValue++;
	}

	private void ShiftForward (){
		print("Shifting Forward!");
		// Following stays off until EnableFollow runs 1.5 seconds later and snaps the object to
		// the mover's new position.
		gameObject.GetComponent<ObjectFollowCS>().enabled = false;
		Mover.Stop();
		// Near the end of the track, the target is counted from the player's waypoint and wrapped.
		// With 101 waypoints, a shift of 40 and the player at 90, 90 > 61, so the mover goes to 40
		// - (101 - 90) = 29.
		if(PlayerMover.currentPoint > (MaxWayPointNumber - ForwardShiftValue)){
			Mover.currentPoint = ForwardShiftValue - (MaxWayPointNumber - PlayerMover.currentPoint);
		}
		else{
			Mover.currentPoint += ForwardShiftValue;
		}
		Mover.StartMove();
		Invoke("EnableFollow",1.5f);
		Invoke("ChooseRandomColor",1.5f);
	}

	private void RestoreSpeed (){
		Mover.ChangeSpeed(NormalSpeed);
		// Clearing CheckingDelay lets Update raycast again; while it is true, no new slowdown can
		// start.
		CheckingDelay = false;
	}

	// Update is called once per frame
	private void Update () {
		// When the revive flag is 1, following is re-enabled; Delay2 blocks repeats until
		// EnableFollow clears it.
		if(PlayerPrefs.GetInt("REVIVED_NOW",0) == 1 && Delay2 == false){
			Delay2 = true;
			Invoke("EnableFollow",0.1f);
		}

		// This check is skipped while paused and during a slowdown. The ray starts 2 units above
		// raycastObject and reaches 10 units along its forward axis.
		if(Time.timeScale != 0 && CheckingDelay == false){
			RaycastHit hit;
			if(Physics.Raycast(raycastObject.transform.position + new Vector3(0,2,0), raycastObject.transform.forward, out hit, 10)){
				if(hit.collider.gameObject.tag == "Opponent"){
					Mover.ChangeSpeed(SlowSpeed);
					CheckingDelay = true;
					Invoke("RestoreSpeed",5f);
				}
			}
		}

		// On the final lap, jumps stop once the player is within ShiftingStopThreshold waypoints
		// of the end; with 101 and 40, that is from waypoint 61 on.
		if(PlayerMover.currentPoint >= (MaxWayPointNumber - ShiftingStopThreshold) && PlayerPrefs.GetInt("FINAL_LAP",0) == 1){
			print("Stop Shifting");
		}
		else{
			// The jump triggers only when the player is exactly one waypoint ahead. Delay is set as
			// the jump is scheduled, so one pass gives one jump; EnableFollow clears it 1.5 seconds
			// after the jump.
			if(PlayerMover.currentPoint ==	Mover.currentPoint + 1 && Delay == false && (PlayerPrefs.GetString("LEVEL_FAILED_REASON","No Reason") != "Destroyed")){
				Delay = true;
				Invoke("ShiftForward",0);
			}
		}
	}

	void DisableAllCars (){
		OppCar1.SetActive(false);
		OppCar2.SetActive(false);
		OppCar3.SetActive(false);
		OppCar4.SetActive(false);
		OppCar5.SetActive(false);
	}

	void ActivateAcquiredCar (){
		// Values 0 and 1 both show the first car; a value outside 0 to 5 leaves every car hidden,
		// as Start set them.
		if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 0){
			OppCar1.SetActive(true);
			OppCar2.SetActive(false);
			OppCar3.SetActive(false);
			OppCar4.SetActive(false);
			OppCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 1){
			OppCar1.SetActive(true);
			OppCar2.SetActive(false);
			OppCar3.SetActive(false);
			OppCar4.SetActive(false);
			OppCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 2){
			OppCar1.SetActive(false);
			OppCar2.SetActive(true);
			OppCar3.SetActive(false);
			OppCar4.SetActive(false);
			OppCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 3){
			OppCar1.SetActive(false);
			OppCar2.SetActive(false);
			OppCar3.SetActive(true);
			OppCar4.SetActive(false);
			OppCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 4){
			OppCar1.SetActive(false);
			OppCar2.SetActive(false);
			OppCar3.SetActive(false);
			OppCar4.SetActive(true);
			OppCar5.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 5){
			OppCar1.SetActive(false);
			OppCar2.SetActive(false);
			OppCar3.SetActive(false);
			OppCar4.SetActive(false);
			OppCar5.SetActive(true);
		}
	}

	void ChooseRandomColor (){
		// This uses the same value-to-car mapping as ActivateAcquiredCar, so only the visible car
		// is recolored.
		if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 0){
			ColManCar1.ChooseRandomColor();
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 1){
			ColManCar1.ChooseRandomColor();
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 2){
			ColManCar2.ChooseRandomColor();
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 3){
			ColManCar3.ChooseRandomColor();
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 4){
			ColManCar4.ChooseRandomColor();
		}
		else if(PlayerPrefs.GetInt("OPPONENT_CAR",0) == 5){
			ColManCar5.ChooseRandomColor();
		}
	}

	void EnableFollow (){
		gameObject.transform.position = MyMoverTransform.position;
		switch(CarLane){
		case -1:
			MyInnerBody.localPosition = new Vector3(-4.7f,0,0);
			break;
		case 0:
			MyInnerBody.localPosition = new Vector3(0,0,0);
			break;
		case 1:
			MyInnerBody.localPosition = new Vector3(4.7f,0,0);
			break;
		}
		MyInnerBody.localEulerAngles = Vector3.zero;
		gameObject.GetComponent<ObjectFollowCS>().enabled = true;
		// Clearing Delay re-arms the forward jump in Update.
		Delay = false;
		Delay2 = false;
	}

	public void RepositionOpponent (){
		// Only the lane offset is restored; the position, the rotation and the follow state are
		// left unchanged.
		switch(CarLane){
		case -1:
			MyInnerBody.localPosition = new Vector3(-4.7f,0,0);
			break;
		case 0:
			MyInnerBody.localPosition = new Vector3(0,0,0);
			break;
		case 1:
			MyInnerBody.localPosition = new Vector3(4.7f,0,0);
			break;
		}
	}
}
