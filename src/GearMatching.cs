/*
 * Turns in step with another gear, scaled by ratio and flipped when oppositeDirection is set, only
 * while both gears are on.
 */
using UnityEngine;

public class GearMatching : Gear {
	
	public Gear gear;
	public bool oppositeDirection = false;
	public float ratio = 1;
	private float direction = 1;
	
	// Use this for initialization
	void Awake () {
		Setup();
		if(oppositeDirection) {
			direction = -1;
		}
		
	}
	
	void FixedUpdate () {
		if(on && gear.on) {
			transform.RotateAroundLocal(Vector3.up, gear.currentSpeed * ratio * direction * Time.fixedDeltaTime * Mathf.Deg2Rad);
			// The source speed is stored without the ratio, so gears driven from this one see the
			// source speed.
			currentSpeed = gear.currentSpeed;
		}
	}
}
