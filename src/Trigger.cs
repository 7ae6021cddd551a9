using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The base class for all trigger inputs.
/// Easy to use - just attach one to your object.
/// It contains a list of outputs that listen to it,
/// and the events that can be triggered by it.
/// (It will not dispatch any output events until overridden and called).
/// </summary>
public class Trigger : MonoBehaviour {

	/// <summary>
	/// A private list of outputs that this trigger is controling.
	/// </summary>
	private List<Output> outputs = new List<Output>();
	
	
	/// <summary>
	/// Links the specified output that will be dispatched events by this trigger.
	/// </summary>
	/// <param name='output'>
	/// The output to control.
	/// </param>
	public void AddOutput(Output output) {
		// No duplicate check; adding twice sends every event twice.
		outputs.Add(output);
	}
	
	/// <summary>
	/// Enables the outputs, by calling dispatching them an "on" event.
	/// </summary>
	protected void enableOutputs() {
		// Outputs get events in the order they were added.
		foreach(Output output in outputs) {
			output.turnOn(this);
		}
	}
	
	/// <summary>
	/// Disables the outputs, by calling dispatching them an "off" event.
	/// </summary>
	protected void disableOutputs() {
		foreach(Output output in outputs) {
			output.turnOff(this);
		}
	}
}
