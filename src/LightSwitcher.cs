using UnityEngine;

/// <summary>
/// Changes the colour of a light object on turnOn and turnOff.
/// Used as a base to execute custom actions.
/// (While animations can be attached to the light object themselves).</summary>
public class LightSwitcher : Output {
	// public flags
	public Color offColour = Color.red;
	public Color onColour = Color.green;
	
	// Use this for initialization
	void Awake () {
		Setup();
	}
	
	/// <summary>
	/// Only the linked trigger can switch it; colour is applied to the Light component on this
	/// object.
	/// </summary>
	public override void turnOn(Trigger caller) {
		if(caller == trigger) {
			on = true;
			light.color = onColour;
		}
	}
	
	public override void turnOff(Trigger caller) {
		if(caller == trigger) {
			on = false;
			light.color = offColour;
		}
	}
}
