/*
 * Trigger that plays its animation forward on Down and backward on Up, calling enableOutputs or
 * disableOutputs. Setting inverted swaps these calls and enables outputs at start.
 */
using UnityEngine;

public class Button : Trigger {
	
	private bool down = false;
	
	public bool inverted = false;
	
	private void Awake () {	
		animation["Take 001"].time = 0;
		animation["Take 001"].speed = -1;
	}
	
	private void Start () {
		if (inverted){
			enableOutputs();
		}
	}
	
	public void Down () {
		if(!down) {
			down = true;
			// Reverse playback can leave time below zero, so it is reset here and forward play
			// starts at once.
			if(animation["Take 001"].time < 0) animation["Take 001"].time = 0;
			animation["Take 001"].speed = 1;				
			if(inverted) {
				disableOutputs();
			} else {
				enableOutputs();
			}		
		}			
	}
	
	public void Up () {
		if(down) {
			down = false;
			if(animation["Take 001"].time > animation["Take 001"].length) animation["Take 001"].time = animation["Take 001"].length;
			animation["Take 001"].speed = -1;			
			if(inverted) {
				enableOutputs();
			} else {
				disableOutputs();
			}		
		}
	}
}
