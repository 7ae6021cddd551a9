using UnityEngine;

[RequireComponent(typeof(Collider))]
public class HotColdReciever : Output {

	// two actual deciding states for each function
	private enum HeatCoolState {Heat,Warming,Cold,Cooling,Normal};
	private HeatCoolState state = HeatCoolState.Normal;
	
	// i define full and empty so that both full and fullpercentage are recorded,
	// to save lots of calculations
	private float _fullpercentage = 0.0f;
	public float fullpercentage {
		get {
			return _fullpercentage;
		}
		protected set {
			_fullpercentage = value;
		}
	}
	
	/// <summary>
	/// full and empty both start true and are set properly in Start from onByDefault.
	/// </summary>
	private bool _full = true;
	public bool full {
		get {
			return _full;
		}
		protected set {
			_full = value;
		}
	}
	
	private bool _empty = true;
	public bool empty {
		get {
			return _empty;
		}
		protected set {
			_empty = value;
		}
	}
	
	// senario dependant variables
	public bool onByDefault = false;
	
	// tweakable constants
	public float interactRate = 5;
	public float idleRate = 1;
	public float idleTimeout = 0.5f;
	
	// hidden, functionality variables
	private float rate; // rate of filling node
	private float direction = 1; // 1 for fill up, -1 for filling down
	/// <summary>
	/// Short timeout while actively changing, idleTimeout once already at the limit, so the drift
	/// back starts later.
	/// </summary>
	private float timeout = 0.1f;
	private float idleTime = 0;
	
	
	
	void Start() {
		Setup();
		if(onByDefault) {
			// A default-on receiver starts fully heated; otherwise fullpercentage stays 0.
			fullpercentage = 100.0f;
		}
		full = onByDefault;
		empty = !onByDefault;
	}
	
	public void Heat() {
		// Heat and Cool are ignored while the receiver's own trigger has it off.
		if(on) {
			if(!full) {
				state = HeatCoolState.Heat;
				timeout = 0.1f;
			} else {
				timeout = idleTimeout;
			}
			// Each call resets the idle clock, so it must be called every step to keep the state
			// held.
			idleTime = 0;
		}
	}
	
	public void Cool() {
		if(on) {
			if(!empty) {
				state = HeatCoolState.Cold;
				timeout = 0.1f;
			} else {
				timeout = idleTimeout;
			}
			idleTime = 0;
		}
	}
	
	void FixedUpdate () {
		
		if(on) {
			if(state != HeatCoolState.Normal) {
				
				// state and variable changes
				if(idleTime > timeout) {
					if(onByDefault) {
						state = HeatCoolState.Warming;
					} else {
						state = HeatCoolState.Cooling;
					}
				} else {
					idleTime += Time.fixedDeltaTime;
				}
				switch(state) {
				case HeatCoolState.Heat:
					direction = 1;
					rate = interactRate;
					// Moving away from a limit clears the opposite flag, so the fill check below
					// runs.
					empty = false;
					break;
				case HeatCoolState.Cold:
					direction = -1;
					rate = interactRate;
					full = false;
					break;
				case HeatCoolState.Warming:
					direction = 1;
					rate = idleRate;
					empty = false;
					break;
				case HeatCoolState.Cooling:
					direction = -1;
					rate = idleRate;
					full = false;
					break;
				}
				
				// adjust fullpercentage and set full and empty booleans
				if(!full && !empty){ // do calcualltions if we havn't alreay reached our goals
					
					// e.g. interactRate 5 fills 0 to 100 in 20 seconds; idleRate 1 takes 100.
					fullpercentage += rate*direction*Time.fixedDeltaTime;
					
					if(fullpercentage <= 0) {
						fullpercentage = 0;
						empty = true;
						if(!onByDefault) { // function has gone from inverted to normal, so return to normal
							// Reaching the default end stops processing until Heat or Cool is
							// called again.
							state = HeatCoolState.Normal;
						}
					} else {
						empty = false;
					}
					
					if(fullpercentage >= 100) {
						fullpercentage = 100;
						full = true;
						if(onByDefault) { // function has gone from inverted to normal, so return to normal
							state = HeatCoolState.Normal;
						}
					} else {
						full = false;
					}
				}
			}
		}
	}
}
