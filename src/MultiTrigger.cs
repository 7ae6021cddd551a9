/*
 * Acts as an AND gate over a list of triggers. It registers its MultiOutput with each listed
 * trigger and records every trigger's last state. Its own outputs fire only when the combined
 * result changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiTrigger : Trigger {
	
	public List<Trigger> triggers = new List<Trigger>();
	private MultiOutput output;
	
	private bool[] triggerStates;
	private bool overall;
	
	// Use this for initialization
	void Awake () {
		
		output = gameObject.AddComponent<MultiOutput>();
		
		foreach(Trigger t in triggers) {
			// Skipping itself avoids registering its own output on its own trigger list.
			if(t == this) {
				Debug.Log("Trigger recusion!!");
			} else {
				t.AddOutput(output);
			}
		}
		
		// States run parallel to triggers by index and start all false.
		triggerStates = new bool[triggers.Count];
	}
	
	private void check() {
		
		// With an empty list, t stays true, so the first call turns the outputs on.
		bool t = true;
		foreach(bool v in triggerStates) {
			t = t && v;
		}
		
		// Outputs are told only about changes, not on every call.
		if(t && !overall) {
			overall = true;
			enableOutputs();
		}
		if(!t && overall) {
			overall = false;
			disableOutputs();
		}
	}
	
	public void turnOn(Trigger caller) {
		// A caller not in the list still runs check, which changes nothing unless the states
		// changed.
		if(triggers.Contains(caller)) {
			triggerStates[triggers.IndexOf(caller)] = true;
		}
		
		check();
	}
	
	public void turnOff(Trigger caller) {
		if(triggers.Contains(caller)) {
			triggerStates[triggers.IndexOf(caller)] = false;
		}
		
		check();
	}
}
