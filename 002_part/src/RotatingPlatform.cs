using UnityEngine;

public class RotatingPlatform : MonoBehaviour {
	
	public Boiler boiler;
	
	private Quaternion startRotation;
	public float xaxisRotationSpeed = 0;
	public float yaxisRotationSpeed = 0;
	public float zaxisRotationSpeed = 0;
	
	void Start() {
		startRotation = transform.rotation;
	}
	
	void FixedUpdate () {
		
		
		// Spins while the boiler is on; speeds are in degrees per second.
		if(boiler.on) {
			if(xaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(transform.right, xaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
			if(yaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(transform.up, yaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
			if(zaxisRotationSpeed != 0) {
				transform.RotateAroundLocal(transform.forward, zaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
			}
		}
		
		if(!boiler.on) {
			// Snaps back to the start rotation when off, but only checks the x component of the
			// quaternion.
			if(transform.rotation.x != 0) {
				transform.rotation = startRotation;
			}
		}
		
	}
}
