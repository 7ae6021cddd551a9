/*
 * Turns a 3D title-menu object into a button: hovering passes its transform to cogs.AlignTo, and
 * releasing the mouse starts a level, opens the HUD options, loads another scene or quits.
 */
using UnityEngine;

public class MenuMouseOver : MonoBehaviour {
	
	public Cogs cogs;

	public enum Buttons{
		Start,
		Options,
		Quit,
		Credits,
	};

	public Buttons button;

	private HUDTitle hud;

	void Start(){
		hud = GameObject.Find("GUI Title").GetComponent<HUDTitle>();
	}

	void OnMouseEnter(){
		// Both handlers ignore input while the options panel is open, so the menu behind it does
		// not react.
		if(!hud.options){
			cogs.AlignTo(transform);
		}
	}

	void OnMouseUp(){
		if(!hud.options){
			switch(button){
			case Buttons.Start:
				Screen.lockCursor = true;
				Application.LoadLevel(1);
				break;
			case Buttons.Options:
				hud.options = true;
				break;
			case Buttons.Credits:
				Application.LoadLevel(6);
				break;
			case Buttons.Quit:
				Application.Quit();
				break;
			}
		}
	}
}
