/*
 * Spins an object about its local axes while the linked boiler is on, and holds it at its start
 * rotation while the boiler is off.
 */
using UnityEngine;

public class RotatingPlatform : MonoBehaviour {
	
	public Boiler boiler;
	
	private Quaternion startRotation;
	public float xaxisRotationSpeed = 0;
	public float yaxisRotationSpeed = 0;
	public float zaxisRotationSpeed = 0;
	
	void Start() {
		// Start rotation that the object returns to whenever the boiler is off.
		startRotation = transform.rotation;
	}
	
	void FixedUpdate () {
		
		
		// Speeds are degrees per second, turned into radians per physics step; axes with zero
		// speed are skipped.
		if(boiler.on) {
			if(xaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(Vector3.right, xaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
			if(yaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(Vector3.up, yaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
			if(zaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(Vector3.forward, zaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
		}
		
		// Turning the boiler back on restarts the spin from the start rotation, not from where it
		// stopped.
		if(!boiler.on) {
			// Snaps back to the start rotation when off.
			if(transform.rotation != startRotation) {
				transform.rotation = startRotation;
			}
		}
		
	}
}
