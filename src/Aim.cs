/*
 * While the cursor is locked, casts a ray each frame from this object along the main camera's
 * forward and stores the hit and direction, which the tool scripts read through the getters.
 */
using UnityEngine;

public class Aim : MonoBehaviour {

    
    private RaycastHit hit = new RaycastHit();
    private Vector3 direction = Vector3.forward;

    void Update() {
        if (Screen.lockCursor) {
            
            direction = Camera.main.transform.forward;
            direction.Normalize();
            
            Physics.Raycast(transform.position, direction, out hit);
            
        }
    }

    public RaycastHit GetHitInfo() {
        return hit;
    }
    public Vector3 GetDirection() {
        return direction;
    }
    public Vector3 GetPos() {
        return transform.position;
    }

}
