/*
 * Stretches a GUITexture to the screen height, centred, as HUDTitle does, but shows it at once.
 */
using UnityEngine;

public class TitleBackground : MonoBehaviour {

	private bool fullscreen;

	void Awake () {
		SetUISize();
	}

	void SetUISize(){
		fullscreen = Screen.fullScreen;
		Rect pixelInset = guiTexture.pixelInset;
		pixelInset.width = (float)guiTexture.texture.width / guiTexture.texture.height * Screen.height;
		pixelInset.height = Screen.height;
		pixelInset.x = -(pixelInset.width - Screen.width)/2;
		pixelInset.y = -Screen.height;
		guiTexture.pixelInset = pixelInset;
		guiTexture.enabled = true;
	}
	
	void Update () {
		// Resizes again only when the fullscreen state changes.
		if(Screen.fullScreen ^ fullscreen){
			SetUISize();
		}
	}
}
