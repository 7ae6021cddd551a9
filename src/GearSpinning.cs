/*
 * Spins about its local up axis at speed, copied into currentSpeed once in Awake, while on.
 */
using UnityEngine;

public class GearSpinning : Gear {

	public float speed = 180;
	
	void Awake() {
		currentSpeed = speed;
	}
	
	void FixedUpdate () {
		if(on) {
			transform.RotateAroundLocal(Vector3.up, currentSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
		}
	}
}
