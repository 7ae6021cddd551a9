/*
 * Spins faster as its HotColdReciever fills, from normalSpeed when empty up to msxSpeed when full;
 * the receiver is set to start empty.
 */
using UnityEngine;

[RequireComponent(typeof(HotColdReciever))]
public class GearHeating : Gear {
	
	private HotColdReciever hotCold;
	public float normalSpeed = 0.0f;
	public float msxSpeed = 180.0f;
	
	// Use this for initialization
	void Awake () {
		hotCold = GetComponent<HotColdReciever>();
		hotCold.onByDefault = false;
		on = hotCold.on;
	}
	
	void FixedUpdate () {
		on = hotCold.on;
		if(on) {
			// With the defaults, 25% full gives 0 + 180 × 0.25 = 45 degrees per second.
			currentSpeed = normalSpeed + (msxSpeed-normalSpeed) * hotCold.fullpercentage / 100.0f;
			transform.RotateAroundLocal(Vector3.up, currentSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
		}
	}
}
