/*
 * Runs a table with downward grow and shrink guns. While idle it casts from both guns, and once
 * each hits a receiver it runs a cycle: fire for one second, wait nine, then turn the rotating
 * part a further 90 degrees over six seconds before casting again. The stop trigger ends the cycle
 * at its next stage boundary and enables the pickups. The other two triggers lower or raise the
 * table by 3 units.
 */
using UnityEngine;
using System.Collections;

public class Table : Output {
    
    public Trigger trigger2;
    public Trigger stopTrigger;
    public Transform RotatingPart;
    public GameObject grow;
    public GameObject growPickup;
    public GameObject shrink;
    public GameObject shrinkPickup;

    /// <summary>
    /// state starts as raycast, the enum's first member.
    /// </summary>
    private enum TableState { raycast, use, wait, rotate, off}
    private TableState state;

    private GrowShrinkReciever growScript;
    private GrowShrinkReciever shrinkScript;
    
    private Vector3 growDirection;
    private Vector3 shrinkDirection;

    private float rotationAmount;
    private Quaternion initialRotation;
    private Quaternion targetRotation;

    private ParticleEmitter growParticle;
    private ParticleEmitter shrinkParticle;
    private LineRenderer growLine;
    private LineRenderer shrinkLine;

    private float rotateTime;
    private bool gunTurnedOff = false;
    private Vector3 targetHeight;

    void Awake() {
        Setup();
        trigger2.AddOutput(this);
        stopTrigger.AddOutput(this);

        targetHeight = transform.position;
    }
	// Use this for initialization
	void Start () {
        // Each direction is the gun's local down, taken once.
        growDirection = grow.transform.TransformDirection(0, -1.0f, 0);
        shrinkDirection = shrink.transform.TransformDirection(0, -1.0f, 0);

        growParticle = grow.GetComponentInChildren<ParticleEmitter>();
        shrinkParticle = shrink.GetComponentInChildren<ParticleEmitter>();
        growLine = grow.GetComponentInChildren<LineRenderer>();
        shrinkLine = shrink.GetComponentInChildren<LineRenderer>();

        growPickup.active = false;
        shrinkPickup.active = false;
	}
    void FixedUpdate() {

        if (Screen.lockCursor) {

            switch (state) {

                case TableState.raycast:
                    // Clearing first means a miss, or a hit without a receiver, can't reuse last
                    // step's script.
                    growScript = null;
                    shrinkScript = null;
                    RaycastHit hit;

                    if (Physics.Raycast(grow.transform.position, growDirection, out hit)) {
                        growScript = hit.collider.GetComponent<GrowShrinkReciever>();
                    }

                    if (Physics.Raycast(shrink.transform.position, shrinkDirection, out hit)) {
                        shrinkScript = hit.collider.GetComponent<GrowShrinkReciever>();
                    }

                    // Sequence sets state to use before its first yield, so it starts only once
                    // per cycle.
                    if (growScript && shrinkScript) {
                        StartCoroutine(Sequence());
                    }

                    break;
                case TableState.use:

                    // Both receivers are acted on in every physics step of the one-second firing
                    // stage.
                    growScript.Grow();
                    shrinkScript.Shrink();

                    break;
                case TableState.wait:

                    break;
                case TableState.rotate:

                    rotateTime += Time.fixedDeltaTime;
                    // rotateTime/6 reaches 1 after six seconds, matching the coroutine's wait; at
                    // 3 seconds the part is halfway.
                    RotatingPart.rotation = Quaternion.Slerp(initialRotation, targetRotation, rotateTime / 6);
                    break;

            }

            // Moves at most 2 units a second, so a 3-unit drop takes 1.5 seconds.
            transform.position = Vector3.MoveTowards(transform.position, targetHeight, Time.fixedDeltaTime*2);
        }
    }

    IEnumerator Sequence() {

        state = TableState.use;

        growParticle.emit = true;
        shrinkParticle.emit = true;
        growLine.enabled = true;
        shrinkLine.enabled = true;

        yield return new WaitForSeconds(1);

        growLine.enabled = false;
        shrinkLine.enabled = false;

        growParticle.emit = false;
        shrinkParticle.emit = false;

        // The stop flag is checked only between stages, so a stage always finishes first; the off
        // state makes the switch idle.
        if (gunTurnedOff) {
            state = TableState.off;
            yield break;
        }

        state = TableState.wait;

        yield return new WaitForSeconds(9);

        rotationAmount += 90.0f;
        initialRotation = RotatingPart.rotation;
        // Targets build up as 90, 180, 270 and 360 degrees about world Y.
        targetRotation = Quaternion.Euler(new Vector3(0, rotationAmount, 0));
        rotateTime = 0;

        if (gunTurnedOff) {
            state = TableState.off;
            yield break;
        }

        state = TableState.rotate;

        yield return new WaitForSeconds(6);

        if (gunTurnedOff) {
            state = TableState.off;
            yield break;
        }

        state = TableState.raycast;

    }

    public override void turnOn(Trigger caller) {
        
        if (caller == stopTrigger) {

            gunTurnedOff = true;
            growPickup.active = true;
            shrinkPickup.active = true;
            
            grow.animation.Play();
            shrink.animation.Play();

            GameObject.Find("Main Camera").animation.Play("Level 2 Arm Drop");

        }
        // Either trigger lowers the table 3 units and turnOff raises it again, so with both active
        // it sits 6 lower.
        if (caller == trigger || caller == trigger2) {

            targetHeight.y -= 3;

        }

    }
    public override void turnOff(Trigger caller) {
        
        if (caller == trigger || caller == trigger2) {
            targetHeight.y += 3;
        }
    }

}
