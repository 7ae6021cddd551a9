using UnityEngine;

public class LegSounds : MonoBehaviour {

	public AudioClip metal;
	public AudioClip dirt;
	public AudioClip stone;

	private bool			running = false;
	private float			time = 0;
	private float			diff = 0.5f;
	private InputController motor;
	// Use this for initialization
	void Start () {
		motor = GameObject.FindWithTag("Player").GetComponent<InputController>();
		audio.clip = metal;
		// One footstep every half run cycle, so a two-step cycle plays two sounds.
		diff = animation["Run"].length/2;
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.lockCursor) {
			//While running
			//Run animation *NEEDS TO BE ONLY 1 STEP*
			if(animation.IsPlaying("Run")) {
				RaycastHit hit;
				Physics.Raycast(transform.position, -transform.up, out hit);
				if(!hit.transform) {
					// Nothing below (over an edge or mid-jump): the clip stays as it was.
				} else if(hit.transform.tag == "Stone") {
					audio.clip = stone;
				} else if (hit.transform.tag == "Ground") {
					audio.clip = dirt;
				} else {
					audio.clip = metal;
				}
				if(!running) {
					time = animation["Run"].time;
					running = true;
				}
				// Footstep times advance by diff each time the clip time passes them, so steps
				// stay in step with the animation.
				if(animation["Run"].time > time) {
					time += diff;
					if(motor.grounded()) {
						audio.Play();
					}
				}
			} else if(running) {
				running = false;
			}
		}
	}
}
