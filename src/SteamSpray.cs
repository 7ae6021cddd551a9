/*
 * Emits particles and plays audio while off, and stops both while on.
 */
using UnityEngine;

public class SteamSpray : Output {
	void Start() {
		Setup();
	}
	
	void FixedUpdate () {
		
		
		
		// Both checks act only on a change of state, so audio is not restarted every step.
		if(on && particleEmitter.emit) {
			particleEmitter.emit = false;
			audio.Stop();
		}
		if(!on && !particleEmitter.emit) {
			particleEmitter.emit = true;
			audio.Play();
		}
	}
}
