/*
 * Draws the handheld laser from the tool's particle emitter along the shared aim direction up to
 * the aim's hit, scrolling its texture over time and scaling its tiling with the length.
 */
using UnityEngine;

public class GrowShrinkLaser : MonoBehaviour {

    private LineRenderer lRenderer;
    public float scrollSpeed = 2.0f;
    private Aim raycast;
    private Transform particles;
    
	// Use this for initialization
	void Start () {
        lRenderer = gameObject.GetComponent<LineRenderer>();
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();
        // The start point is the emitter found under this object's parent.
        particles = transform.parent.gameObject.GetComponentInChildren<ParticleEmitter>().transform;
	}


    void Update() {

        // converts the laser into a moving scrolling texture
        Vector2 newTextureOffset = renderer.material.mainTextureOffset;
        newTextureOffset.x += Time.deltaTime * scrollSpeed;
        renderer.material.mainTextureOffset = newTextureOffset;

        // computes new length of laser
        RaycastHit hit = raycast.GetHitInfo();
        // Both points are put in this object's local space before they are set on the line.
        Vector3 direction = transform.InverseTransformDirection(raycast.GetDirection());
        Vector3 origin = transform.InverseTransformPoint(particles.position);
        float length = 200.0f;
        // With no hit, the laser is drawn 200 units long.
        if (hit.transform) {
            
            length = hit.distance;
        }
        lRenderer.SetPosition(0, origin);
        lRenderer.SetPosition(1, origin + length * direction);

        // stretch laser based on its length
        newTextureOffset = renderer.material.mainTextureScale;
        // The texture repeats once per ten units, so a 25-unit laser tiles it 2.5 times.
        newTextureOffset.x = 0.1f* length;
        renderer.material.mainTextureScale = newTextureOffset;
    }
}
