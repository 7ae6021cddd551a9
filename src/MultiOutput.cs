/*
 * Forwards each on or off event to the MultiTrigger on the same object, passing the caller along,
 * and removes itself if there is no MultiTrigger.
 */
using UnityEngine;

public class MultiOutput : Output {
	private MultiTrigger multiTrigger;
	
	// Use this for initialization
	void Awake () {
		multiTrigger = GetComponent<MultiTrigger>();
		if(!multiTrigger) {
			Debug.Log("WTF!!! MultiOutput is not meant to be used on its own.");
			Debug.Log("It is added automaticly by MultiTrigger.");
			Destroy(this);
		}
	}
	
	public override void turnOn (Trigger caller) {
		multiTrigger.turnOn(caller);
	}
	
	public override void turnOff (Trigger caller) {
		multiTrigger.turnOff(caller);
	}
}
