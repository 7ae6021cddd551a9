/*
 * Grow tool. While the cursor is locked and Fire1 is held, it calls Grow on a receiver hit by the
 * shared Aim within growDistance, and it shows the laser and particles, runs the attack animation
 * and plays sound. Releasing Fire1 turns all of these off.
 */
using UnityEngine;

public class Grow : MonoBehaviour {

    
    private Aim raycast;
    private PartAnimation attachedAnimation;
    private ParticleEmitter particles;
    private Transform particleDir;
    private LineRenderer laser;
    public float growDistance = 200.0f;
    
	// Use this for initialization
	void Awake () {
        attachedAnimation = GetComponent<PartAnimation>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();
        particleDir = particles.transform;
        laser = gameObject.GetComponentInChildren<LineRenderer>();
        // The laser starts hidden, so it only shows while firing.
        laser.enabled = false;

	}
    
    void FixedUpdate() {
        if (Screen.lockCursor) {
            Vector3 direction = raycast.GetDirection();
            particleDir.LookAt(particleDir.position + direction);
            if (Input.GetButton("Fire1")) {
                
                RaycastHit hit = raycast.GetHitInfo();

                // A miss leaves hit.collider null, so only real hits in range count; the default
                // 200 equals the length GrowShrinkLaser draws when nothing is hit.
                if (hit.collider && hit.distance <= growDistance) {
                    
                    GrowShrinkReciever receiver = hit.collider.GetComponent<GrowShrinkReciever>();

                    if (receiver) {

                        receiver.Grow();
                    }
                }
                
                attachedAnimation.Attack();
                particles.emit = true;
                laser.enabled = true;
                if (!audio.isPlaying) audio.Play();
                
            } else {
                
                attachedAnimation.Normal();
                particles.emit = false;
                laser.enabled = false;
                if (audio.isPlaying)
                    audio.Pause();
                
            }
        }
    }
    
}
