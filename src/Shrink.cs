/*
 * Shrink tool. While the cursor is locked and Fire1 is held, it calls Shrink on a receiver hit by
 * the shared Aim within shrinkDistance, and it shows the laser and particles, runs the attack
 * animation and plays sound. Releasing Fire1 turns all of these off.
 */
using UnityEngine;

public class Shrink : MonoBehaviour {

    
    private Aim raycast;
    private PartAnimation attachedAnimation;
    private ParticleEmitter particles;
    private Transform particleDir;
    private LineRenderer laser;
    public float shrinkDistance = 200.0f;
    
	// Use this for initialization
	void Awake () {
        attachedAnimation = GetComponent<PartAnimation>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();
        particleDir = particles.transform;
        laser = gameObject.GetComponentInChildren<LineRenderer>();
        // Hidden at start, so the laser only appears while Fire1 is held.
        laser.enabled = false;

	}
    
    void FixedUpdate() {
        if(Screen.lockCursor) {
            Vector3 direction = raycast.GetDirection();
            particleDir.LookAt(particleDir.position + direction);
            if (Input.GetButton("Fire1")) {
                
                RaycastHit hit = raycast.GetHitInfo();

                // A missed ray has no collider; the default 200 matches the length GrowShrinkLaser
                // draws on a miss.
                if (hit.collider && hit.distance <= shrinkDistance) {
                    
                    GrowShrinkReciever receiver = hit.collider.GetComponent<GrowShrinkReciever>();

                    if (receiver) {

                        receiver.Shrink();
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
