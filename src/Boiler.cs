/*
 * Each physics step copies the HotColdReciever's fill level, then calls enableOutputs when it
 * reports full and disableOutputs when it reports empty.
 */
using UnityEngine;

[RequireComponent (typeof (HotColdReciever))]
public class Boiler : Trigger {

	private bool _on = true;
	public bool on{get{return _on;}protected set{_on = value;}}
	
	private HotColdReciever hotCold;
	
	//0 to 100
	public float fullpercentage{get;protected set;}
	
	private void Awake(){
		hotCold = GetComponent<HotColdReciever>();
	}
	
	private void FixedUpdate () {
		fullpercentage = hotCold.fullpercentage;
		
		// Between full and empty neither branch runs, so the last state holds.
		if (hotCold.full){
			on = true;
			enableOutputs();
		}
		
		if (hotCold.empty){
			on = false;
			disableOutputs();
		}
	}
}
