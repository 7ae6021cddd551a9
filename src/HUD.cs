using UnityEngine;

/// <summary>
/// The in-game HUD on "GUI". While PartManagment's arm menu is open it draws the backdrop behind
/// the arm grid.
/// </summary>
public class HUD : MonoBehaviour {

	public GUISkin skin;
	private bool switching = false;
	
	public void startSwitching () {
		switching = true;
	}
	
	public void stopSwitching () {
		switching = false;
	}
	
	void OnGUI () {
		if(switching) {
			GUI.skin = skin;
			// Behind PartManagment's grid, which is 140 wide, 200 right of centre, 35 per arm.
			GUI.Box(new Rect((Screen.width/2) - (140/2) + 190, (Screen.height/2) - 60, 160, 35*6 + 35), "Arms");
		}
	}
}
