/*
 * Waits for one chosen collider to enter, then snaps that object to this pose, removes its
 * Rigidbody, and turns the outputs on.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ObjectInPlace : Trigger {
	
	public Collider trigger;
	
	void Awake() {
		collider.isTrigger = true;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider col) {
		if(trigger.collider == col) {
			// Disabling this collider stops the trigger from firing again.
			collider.enabled = false;
			trigger.transform.position = transform.position;
			trigger.transform.rotation = transform.rotation;
			// Without its Rigidbody, the placed object stays where it was snapped.
			Destroy(trigger.rigidbody);
			enableOutputs();
		}
	}
}
