/*
 * Fixed laser. Each frame it casts along its own forward, sets the line's end at the hit distance,
 * and scrolls its texture and scales its tiling with that length. While the cursor is locked, its
 * sound plays only while the line renderer is enabled.
 */
using UnityEngine;

public class MountedGrowShrinkLaser : MonoBehaviour {

    private LineRenderer lRenderer;
    public float scrollSpeed = 2.0f;
    
    // Use this for initialization
    void Start() {
        lRenderer = gameObject.GetComponent<LineRenderer>();

    }

    void Update() {

        // converts the laser into a moving scrolling texture
        Vector2 newTextureOffset = renderer.material.mainTextureOffset;
        newTextureOffset.x += Time.deltaTime * scrollSpeed;
        renderer.material.mainTextureOffset = newTextureOffset;

        // computes new length of laser
        RaycastHit hit;
        Vector3 direction = transform.forward;
        Physics.Raycast(transform.position, direction, out hit);

        direction = transform.InverseTransformDirection(direction);
        // A miss gives length 0, which puts the end point at this object's local origin.
        float length = 0;
        if (hit.transform) {
            
            length = hit.distance;
        }
        // Only the end point is set, and it is given in this object's local space.
        lRenderer.SetPosition(1, length * direction);

        // stretch laser based on its length
        newTextureOffset = renderer.material.mainTextureScale;
        // Tiling is one repeat per ten units; a 40-unit hit tiles 4 times.
        newTextureOffset.x = 0.1f*length;
        renderer.material.mainTextureScale = newTextureOffset;
    }

    void FixedUpdate() {

        if (Screen.lockCursor) {
            if (lRenderer.enabled) {

                if (!audio.isPlaying) {
                    audio.Play();
                }
            } else if (audio.isPlaying) {
                    audio.Pause();

            }
        }
    }
}
