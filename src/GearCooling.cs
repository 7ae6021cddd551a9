/*
 * Spins at normalSpeed while its HotColdReciever is full and slows toward minSpeed as it empties;
 * the receiver is set to start full.
 */
using UnityEngine;

[RequireComponent(typeof(HotColdReciever))]
public class GearCooling : Gear {
	
	private HotColdReciever hotCold;
	public float normalSpeed = 180.0f;
	public float minSpeed = 30.0f;
	
	// Use this for initialization
	void Awake () {
		hotCold = GetComponent<HotColdReciever>();
		hotCold.onByDefault = true;
		on = hotCold.on;
	}
	
	void FixedUpdate () {
		on = hotCold.on;
		if(on) {
			// Linear blend: at 50% this gives 30 + 150 × 0.5 = 105 degrees per second.
			currentSpeed = minSpeed + (normalSpeed-minSpeed) * hotCold.fullpercentage / 100.0f;
			transform.RotateAroundLocal(Vector3.up, currentSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
		}
	}
}
