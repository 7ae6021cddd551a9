/*
 * Fixed heating arm. Awake aims its particles along its forward once. After that, while the cursor
 * is locked, each physics step casts along that stored direction with no range limit, heats any
 * receiver hit, and keeps particles and sound going.
 */
using UnityEngine;

public class MountedHeatArm : MonoBehaviour {


    private ParticleEmitter particles;
    private Transform particleDir;
    private Vector3 direction;
    private RaycastHit hitInfo;
    
	// Use this for initialization
	void Awake () {
        hitInfo = new RaycastHit();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();
        particleDir = particles.transform;
        direction = transform.forward;
        // The direction is fixed here, so rotating the arm later does not change what it heats.
        particleDir.LookAt(particleDir.position + direction);
	}
    void Update() {

        if (!Screen.lockCursor && audio.isPlaying) {
            audio.Pause();
        }
    }

    void FixedUpdate() {

        if (Screen.lockCursor) {

            Physics.Raycast(transform.position, direction, out hitInfo);
            if (hitInfo.collider) {

                HotColdReciever receiver = hitInfo.collider.GetComponent<HotColdReciever>();

                if (receiver) {

                    receiver.Heat();

                }
            }

            particles.emit = true;
            if (!audio.isPlaying) audio.Play();

        }
    }
}
