using UnityEngine;

/// <summary>
/// Plays the AudioSource's clip when its body hits something; BridgeFall sets the clip.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RigidBodySound : MonoBehaviour {

	void OnCollisionEnter (Collision collision) {
		audio.Play();
	}
}
