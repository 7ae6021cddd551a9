/*
 * Grab tool. A Fire1 press attaches an aimed-at rigidbody within grabDistance to this hand's hinge
 * joint, and the object stays held while Fire1 is down; releasing Fire1 or disabling the component
 * drops it. While held, the object's colliders are on the Held Object layer, its gravity is off
 * and its X and Z rotation are frozen. The hinge spring's target angle follows the aim, so the
 * object swings with the view.
 */
using UnityEngine;

[RequireComponent(typeof(PartAnimation))]
[RequireComponent(typeof(HingeJoint))]
public class MagnetHand : MonoBehaviour {

    private HingeJoint grabJoint;
    private PartAnimation attachedAnimation;
    private Aim raycast;
    /// <summary>
    /// The held object's layer from before the grab, restored on drop; it starts as Default.
    /// </summary>
    private LayerMask oldLayer;
    /// <summary>
    /// Constraints saved at grab and put back on drop.
    /// </summary>
    private RigidbodyConstraints oldConstraints;
    private GameObject heldThing;
    private ParticleEmitter particles;
    private Transform particleDir;
    private bool firePressed;
    public float grabDistance = 2.0f;
    public Vector3 attachpoint = new Vector3(0, 0, 0);
        
    // Use this for initialization
    void Awake() {

        oldLayer = LayerMask.NameToLayer("Default");
        oldConstraints = new RigidbodyConstraints();

        grabJoint = gameObject.GetComponent<HingeJoint>();
        attachedAnimation = GetComponent<PartAnimation>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        particles = gameObject.GetComponentInChildren<ParticleEmitter>();
        particleDir = particles.transform;
    }

    void Start() {
    }


    /// <summary>
    /// Disabling the hand drops anything it holds and stops the animation, particles and sound.
    /// </summary>
    void OnDisable() {

        DropHeldObject();
        attachedAnimation.Normal();

        if (particles) {
            particles.emit = false;
        }

        if(particleDir){
            particleDir.audio.Pause();
        }

    }

    public void DropHeldObject() {

        // A connected body marks a hold, and heldThing is always set at the same time.
        if (grabJoint.connectedBody) {

            // Every child collider gets back the one layer the rigidbody's object had when it was
            // grabbed.
            foreach (Collider col in heldThing.GetComponentsInChildren<Collider>()) {

                col.gameObject.layer = oldLayer;
            }

            grabJoint.connectedBody.useGravity = true;


            grabJoint.connectedBody.constraints = oldConstraints;

            // Clearing connectedBody lets the next press grab again.
            grabJoint.connectedBody = null;
            heldThing = null;
        }

    }
    void Update() {

        // A press is kept for the next physics step, as a frame may run none.
        if (Screen.lockCursor && Input.GetButtonDown("Fire1")) {
            firePressed = true;
        }

        if (!Screen.lockCursor && particleDir.audio.isPlaying) {
            particleDir.audio.Pause();
        }
    }

    
    void FixedUpdate() {

        if (Screen.lockCursor) {
            Debug.DrawRay(raycast.GetPos(), raycast.GetDirection() * grabDistance, Color.blue);

            // The press (or one kept from a frame without a physics step) plus the connectedBody
            // check mean a grab happens only on the press and only when the hand is empty.
            if ((Input.GetButtonDown("Fire1") || firePressed) && !grabJoint.connectedBody) {


                RaycastHit hit = raycast.GetHitInfo();

                // Needs a rigidbody hit within grabDistance; with the default 2, a crate 2.5 away
                // is ignored.
                if (hit.collider && hit.distance <= grabDistance && hit.rigidbody) {
                    
                    if (hit.rigidbody.tag != "Ungrabbable"){

                        // The platform the character is riding can't be grabbed.
                        if (transform.root.GetComponent<PlatformCharacterMotor>().movingPlatform.activePlatform != hit.transform) {

                            heldThing = hit.rigidbody.gameObject;
                            oldLayer = heldThing.layer;

                            foreach (Collider col in heldThing.GetComponentsInChildren<Collider>()) {

                                col.gameObject.layer = LayerMask.NameToLayer("Held Object");
                            }

                            // The object is placed half of grabDistance ahead of the hand plus
                            // attachpoint, which is 1 unit ahead with the defaults.
                            heldThing.transform.position = transform.position + attachpoint + (transform.forward * grabDistance) / 2;

                            heldThing.rigidbody.useGravity = false;
                            oldConstraints = heldThing.rigidbody.constraints;
                            heldThing.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

                            grabJoint.connectedBody = hit.rigidbody;

                            JointSpring jSpring = grabJoint.spring;
                            // Spring strength scales with mass, so a mass of 2 gives a spring of
                            // 100.
                            jSpring.spring = grabJoint.connectedBody.mass * 50;
                            grabJoint.spring = jSpring;

                            attachedAnimation.Attack();
                            particles.emit = true;

                        }
                    }
                }
            }

            // A kept press lasts only one physics step, whether or not it grabbed anything.
            firePressed = false;

            // A hold needs Fire1 down on every step.
            if (!Input.GetButton("Fire1")) {
                DropHeldObject();
            }

            if (grabJoint.connectedBody) {

                if (!particleDir.audio.isPlaying) {
                    particleDir.audio.Play();
                }

                // for some reason angle between wants to give a positive value
                // for pointing left, and a negative for pointing right.
                // so I'm having to artificially switch it here.
                Vector3 direction = raycast.GetDirection();
                float angle = Vector3.Angle(direction, transform.forward);
                // Angle is unsigned from 0 to 180, so aiming 30 degrees below the hand's forward
                // gives -30.
                if (direction.y < 0) {
                    angle = -angle;
                }
                JointSpring jointSpring = grabJoint.spring;
                jointSpring.targetPosition = angle;
                grabJoint.spring = jointSpring;

                // The emitter, which also carries the sound, moves onto the held object.
                particleDir.position = heldThing.transform.position;
                           
                                


            } else {
                attachedAnimation.Normal();
                particles.emit = false;
                if (particleDir.audio.isPlaying)
                    particleDir.audio.Pause();

            }
        }
    }

}
