/*
 * Plays a landing sound when the player's InputController reports grounded again after a jump. On
 * a jump press while grounded, it plays the jump sound and turns on every particle emitter under
 * the parent for half a second. The local grounded flag drops only when the jets stop.
 */
using UnityEngine;
using System.Collections;

public class JumpParticles : MonoBehaviour {

	public AudioClip jump;
	public AudioClip land;
	
	private ParticleEmitter[] paticles;
	private InputController motor;
	private bool grounded = true;
	
	// Use this for initialization
	void Start () {
		motor = GameObject.FindWithTag("Player").GetComponent<InputController>();
		paticles = transform.parent.GetComponentsInChildren<ParticleEmitter>();
	}
	
	// Update is called once per frame
	void Update () {
		//Special landing condition if on the ground.
		if(motor.grounded() && !grounded) {
			audio.PlayOneShot(land);
			grounded = true;
		}
		//Jumping
		if(motor.grounded() && Input.GetButtonDown("Jump")) {
			audio.PlayOneShot(jump);
			StartCoroutine(Jump());
		}
	}
	
	private IEnumerator Jump() {
		JetsOn();
		yield return new WaitForSeconds(0.5f);
		JetsOff();
		// The landing check in Update can only fire after this line, at least half a second after
		// take-off.
		grounded = false;
	}
	
	private void JetsOn() {
		foreach(ParticleEmitter p in paticles) {
			p.emit = true;
		}
	}
	
	private void JetsOff() {
		foreach(ParticleEmitter p in paticles) {
			p.emit = false;
		}
	}
}
