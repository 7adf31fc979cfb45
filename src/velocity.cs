/*
 * Measures this object's motion on each physics step and exposes it in public fields.
 */
using UnityEngine;

public class velocity : MonoBehaviour
{	
	public float speed;
	public float speedUp;
	public float speedDown;
	public float speedRight;
	public float speedLeft;
	private Vector3 lastPosition = Vector3.zero;
	private Vector3 curVel;
	private Vector3 prevLoc;
	
	void FixedUpdate() {
		// speed is distance per step, not per second; both saved positions start at zero, so the
		// first step measures from the origin.
		speed = ((transform.position - lastPosition).magnitude);
		lastPosition = transform.position;
		
		// Inside FixedUpdate, deltaTime is the fixed step, so 0.1 units up in 0.02 s gives speedUp
		// 5.
		curVel = (transform.position - prevLoc) / Time.deltaTime;
		if (curVel.y > 0) {
			speedUp = curVel.y;
		} else {
			speedDown = curVel.y;
		}
		
		if (curVel.x > 0) {
			speedRight = curVel.x;
		} else {
			speedLeft = curVel.x;
		}
		
		prevLoc = transform.position;
	}
}
