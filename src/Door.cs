/*
 * Slides the object up by travelDistance when on and back to its start when off, at travelSpeed
 * units per second.
 */
using UnityEngine;

public class Door : Output {
		
	private Vector3 closedPosition;
	private Vector3 openPosition;
	
	public float travelDistance = 3;
	public float travelSpeed = 1;
	
	private void Awake () {
		
		Setup();
		
		closedPosition = transform.position;
		openPosition= transform.position + new Vector3(0, travelDistance, 0);
	}
	
	private void FixedUpdate () {
		if (on) {
			if (transform.position != openPosition) {
				// MoveTowards never overshoots, so the door stops exactly at the target and the
				// inequality check ends the movement.
				transform.position = Vector3.MoveTowards(transform.position, openPosition, Time.fixedDeltaTime * travelSpeed);
			}
			
		} else {
			if (transform.position != closedPosition) {
				transform.position = Vector3.MoveTowards(transform.position, closedPosition, Time.fixedDeltaTime * travelSpeed);
			}
		}
	}
}
