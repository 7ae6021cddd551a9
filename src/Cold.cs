/*
 * Cooling tool. While the cursor is locked and Fire1 is held, it cools a receiver hit by the
 * shared Aim within coolDistance, and it runs the attack animation, particles and sound. Releasing
 * Fire1 returns all of these to normal. The Aim is looked up by object name in Awake, so that
 * object must already be in the scene.
 */
using UnityEngine;

public class Cold : MonoBehaviour {

    private Aim raycast;
    private PartAnimation attachedAnimation;
    private ParticleEmitter particles;
    private Transform particleDir;
    public float coolDistance = 25.0f;
    
    
	// Use this for initialization
	void Awake () {
        attachedAnimation = GetComponent<PartAnimation>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();
        particleDir = particles.transform;
	}
    void Update() {

        // FixedUpdate does nothing once the cursor unlocks, so the sound is paused here or it
        // would keep playing.
        if (!Screen.lockCursor && audio.isPlaying) {
            audio.Pause();
        }
    }
    
    void FixedUpdate() {
        if (Screen.lockCursor) {
            Vector3 direction = raycast.GetDirection();

            // The particles follow the aim on every step, even when not firing.
            particleDir.LookAt(particleDir.position + direction);
            
            if (Input.GetButton("Fire1")) {
                
                RaycastHit hit = raycast.GetHitInfo();
            
                // A missed ray leaves hit.collider null, so misses are skipped too; with
                // coolDistance 25, a target 30 away is not cooled.
                if (hit.collider && hit.distance <= coolDistance) {
                    
                    HotColdReciever receiver = hit.collider.GetComponent<HotColdReciever>();

                    if (receiver) {

                        receiver.Cool();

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
