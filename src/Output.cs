using UnityEngine;

/// <summary>
/// The base class for all outputing instances.
/// Easy to use - just attach one to your object to trigger other events.
/// It contains a list of triggers it listens to,
/// in which these triggers call its public turnOn and turnOff functions. 
/// </summary>
public class Output : MonoBehaviour {
	
	/// <summary>
	/// Private, but allows the public property "on" to be accessed.
	/// Determines whether this instance is on or off.
	/// </summary>
	private bool _On = true;
	
	/// <summary>
	/// A public property to check whether this instance is on.
	/// </summary>
	/// <returns>
	/// A <see cref="System.Boolean"/>: true if this instance is on (turned on by a trigger), false otherwise.
	/// </returns>
	public bool on {
		get {
			return _On;
		}
		protected set {
			_On = value;
		}
	}
	
	/// <summary>
	/// Trigger for the game object - the object that this output listens to.
	/// </summary>
	public Trigger trigger;
	
	/// <summary>
	/// Protected setup, to be called in the classes Awake function.
	/// </summary>
	protected void Setup() {
		// With a trigger linked the output starts off until turned on; without one it stays on
		// permanently.
		if(trigger) {
			on = false; // turned on by trigger
			trigger.AddOutput(this);
		}
	}
	
	/// <summary>
	/// Turns this instance on, by the specified caller.
	/// </summary>
	/// <param name='caller'>
	/// The caller object, that calls this turnOn function.
	/// </param>
	public virtual void turnOn(Trigger caller) {
		// Events from any other trigger are ignored, since a trigger can be shared or a caller
		// mismatched.
		if(caller == trigger) {
			on = true;
		}
	}
	
	/// <summary>
	/// Turns this instance off, by the specified caller.
	/// </summary>
	/// <param name='caller'>
	/// The caller object, that calls this turnOff function.
	/// </param>
	public virtual void turnOff(Trigger caller) {
		if(caller == trigger) {
			on = false;
		}
	}
	
}
