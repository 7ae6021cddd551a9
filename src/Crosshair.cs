/*
 * Keeps a 16-pixel GUI texture centred on the screen position of the shared Aim's hit while the
 * cursor is locked.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {

    private Aim raycast;

    // Use this for initialization
    void Awake() {
        // With zero scale at the origin, pixelInset alone places the texture in screen pixels.
        transform.localScale = Vector3.zero;
        transform.position = new Vector3(0, 0, 0);

        guiTexture.enabled = true;

    }

    // Use this for initialization
    void Start() {
        raycast = GameObject.Find("Aim Position").GetComponent<Aim>();

    }

    // Update is called once per frame
    void Update() {

        if (Screen.lockCursor) {
            RaycastHit hit = raycast.GetHitInfo();

            // Taking 8 off x and y centres the 16 by 16 box on the hit point.
            this.guiTexture.pixelInset = new Rect(
                Camera.main.WorldToScreenPoint(hit.point).x - 8,
                Camera.main.WorldToScreenPoint(hit.point).y - 8.0f,
                16.0f,
                16.0f);

        }
    }
}
