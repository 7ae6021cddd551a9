using UnityEngine;

/// <summary>
/// Changes the colour of a mesh object on turnOn and turnOff.
/// Used as a base to execute custom actions.
/// (While animations can be attached to the mesh object themselves).</summary>
public class LightFixture : Output {
	// public flags
	public Color offColour = Color.red;
	public Color onColour = Color.green;
	
	// Use this for initialization
	void Awake () {
		Setup();
	}
	
	/// <summary>
	/// Only the linked trigger can switch it, so outputs sharing an object are kept separate.
	/// </summary>
	public override void turnOn(Trigger caller) {
		if(caller == trigger) {
			on = true;
			// Accessing renderer.material gives this object its own material instance, so other
			// users of the same material are unaffected.
			renderer.material.color = onColour;
		}
	}
	
	public override void turnOff(Trigger caller) {
		if(caller == trigger) {
			on = false;
			renderer.material.color = offColour;
		}
	}
}
