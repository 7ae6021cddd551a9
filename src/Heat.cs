/*
 * Heating tool. While the cursor is locked and Fire1 is held, it heats a receiver hit by the
 * shared Aim within heatDistance, and it runs the attack animation, particles and sound. Releasing
 * Fire1 returns these to normal.
 */
using UnityEngine;

public class Heat : MonoBehaviour {


    private Aim raycast;
    private PartAnimation attachedAnimation;
    private ParticleEmitter particles;
    private Transform particleDir;
    public float heatDistance = 25.0f;

	// Use this for initialization
	void Awake () {
        
        attachedAnimation = GetComponent<PartAnimation>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();

        particleDir = particles.transform;
	}
    void Update() {

        // FixedUpdate is idle while the cursor is unlocked, so the sound is paused here instead.
        if (!Screen.lockCursor && audio.isPlaying) {
            audio.Pause();
        }
    }
    
    void FixedUpdate() {

        if (Screen.lockCursor) {
            Vector3 direction = raycast.GetDirection();
            particleDir.LookAt(particleDir.position + direction);

            if (Input.GetButton("Fire1")) {

                RaycastHit hit = raycast.GetHitInfo();

                // A null collider means a miss; a hit beyond heatDistance, such as 30 against 25,
                // is ignored.
                if (hit.collider && hit.distance <= heatDistance) {

                    HotColdReciever receiver = hit.collider.GetComponent<HotColdReciever>();

                    if (receiver){

                        receiver.Heat();

                    }

                }

                attachedAnimation.Attack();
                particles.emit = true;
                if (!audio.isPlaying) audio.Play();

            } else {

                attachedAnimation.Normal();
                particles.emit = false;
                if (audio.isPlaying) audio.Pause();
            }
        }
    }
    
}
