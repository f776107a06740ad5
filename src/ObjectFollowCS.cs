/*
 * Makes this object trail Object_To_Follow every frame, easing its position and Euler rotation
 * toward the target's.
 */
using UnityEngine;

public class ObjectFollowCS : MonoBehaviour {


    public GameObject Object_To_Follow; //Object to follow
	public float PositionDeltaTime = 5.0f;
	public float RotationDeltaTime = 5.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Each frame closes a fraction rate × deltaTime of the gap, so rate 5 at 60 fps moves
        // about 8% of the way. LerpAngle takes the short way round, so 350° to 10° passes through
        // 0°.
        transform.eulerAngles = new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, Object_To_Follow.transform.eulerAngles.x, RotationDeltaTime * Time.deltaTime), Mathf.LerpAngle(transform.eulerAngles.y, Object_To_Follow.transform.eulerAngles.y, RotationDeltaTime * Time.deltaTime), Mathf.LerpAngle(transform.eulerAngles.z, Object_To_Follow.transform.eulerAngles.z, RotationDeltaTime * Time.deltaTime));
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, Object_To_Follow.transform.position.x, PositionDeltaTime * Time.deltaTime), Mathf.Lerp(transform.position.y, Object_To_Follow.transform.position.y, PositionDeltaTime * Time.deltaTime), Mathf.Lerp(transform.position.z, Object_To_Follow.transform.position.z, PositionDeltaTime * Time.deltaTime));
        
        
	}
}
