/*
 * Swaps its renderer's main texture between onTexture and offTexture as its trigger turns it on or
 * off.
 */
using UnityEngine;

public class MaterialChanger : Output {
	public Texture offTexture;
	public Texture onTexture;
	
	// Use this for initialization
	void Awake () {
		// With no trigger set, it borrows the parent Output's trigger; this must happen before
		// Setup so registration uses it.
		if(!trigger) {
			Output parentOutput = transform.parent.GetComponent<Output>();
			if(parentOutput) {
				trigger = parentOutput.trigger;
			}
		}
		Setup ();
	}
	
	public override void turnOn(Trigger caller) {
		if(caller == trigger) {
			on = true;
			renderer.material.mainTexture = onTexture;
		}
	}
	
	public override void turnOff(Trigger caller) {
		if(caller == trigger) {
			on = false;
			renderer.material.mainTexture = offTexture;
		}
	}
}
