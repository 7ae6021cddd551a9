/*
 * Drives the title screen's HUD and options menu. A GUITexture is sized to fill the screen height
 * and kept hidden until a level starts loading, and OnLevelWasLoaded hides it again. Start creates
 * one persistent "BGM" object if none exists, detaches the camera from the character and resets
 * the player's arms. While the public options flag is set (MenuMouseOver sets it and Pause clears
 * it), OnGUI draws the settings controls and an arm list, and the info field picks which help
 * panel is shown beside that list.
 */
using UnityEngine;
using System.Collections;

public class HUDTitle : MonoBehaviour {

	public bool options;

	private GameObject bgm;
	private Mouse mouse;
	private GameObject playerCamera;

	private Rect armSelectRect;

	/// <summary>
	/// Selects the help panel drawn to the right of the arm list; None shows no panel and no Close
	/// button.
	/// </summary>
	public enum Info{
		None,
		Broken,
		Magent,
		Cold,
		Heat,
		Grow,
		Shrink,
		Movement,
		Switching,
		Use,
	}
	private Info info;

	public GUISkin skin;
	private bool fullscreen;
	public GameObject bgmPrefab;

	//Help Strings
	private string movementString = "W - Move Forward" +
		"\nS - Move Backwards" +
		"\nA - Strafe Left" +
		"\nD - Strafe Right" +
		"\nSpacebar - Jump" +
		"\nUse mouse to control the camera" +
		"\n\nHelp information is available in the pause screen 'Esc'" +
		"\nAlong with camera and volume controls." +
		"\nPress 'q' to close information windows while playing";

	private string switchString = "Holding Tab will stop time and display the arms available to pick from. Clicking a button will select the arm with the corresponding name. Releasing Tab will return the player to the game.";
	private string useString = "Press 'e' to turn vales on when you are near them.";

	private string brokenString = "Arm Usage:\nIt's broken.\n";
	private string magnetString = "You just found a new arm!" +
		"\nHold 'Tab' to select which arm to use.\n" +
		"\nArm Usage:\nHold 'Left Click' when aiming at certain objects to pick them up.\n";
	private string coldString = "Arm Usage:\nCools Boilers and Gears down; slowing down objects they're attached to.\n";
	private string hotString = "Arm Usage:\nHeats up Boilers; turning them on. Activating boilers will make objects nearby start moving or speed up.\n";
	private string growString = "Arm Usage:\nShooting this at plantlife will make it grow.\n";
	private string shrinkString = "Arm Usage:\nShooting this at plantlife will make it shrink.\n";

	/// <summary>
	/// Outer box of the help panel and the label area inside it, both derived in Awake from
	/// armSelectRect.
	/// </summary>
	private Rect infoRect;
	private Rect infoRectInset;



	void Awake(){
		playerCamera = GameObject.Find("Main Camera");
		armSelectRect = new Rect(200, 50, 110, 305);
		// Worked layout: the panel starts 115 px right of the arm list at (315, 50, 250, 305), and
		// the inset becomes (320, 75, 240, 225), leaving space below for the Close button.
		infoRect = new Rect(armSelectRect.x + 115, armSelectRect.y, 250, armSelectRect.height);
		infoRectInset = new Rect(infoRect.x + 5, infoRect.y + 25, infoRect.width - 10, infoRect.height - 80);
		SetUISize();
		// With zero scale, a GUITexture is laid out only by pixelInset, anchored at this viewport
		// position: x = 0 and y = 1 is the top-left corner.
		transform.localScale = Vector3.zero;
		transform.position = new Vector3(0, 1f, 0);
		Screen.lockCursor = false;
		// Resets the time scale so the scene runs at normal speed even if a previous scene left it
		// changed.
		Time.timeScale = 1;
		guiTexture.enabled = false;
	}

	/// <summary>
	/// Fits the texture to the screen height, keeps its aspect ratio and centres it horizontally.
	/// For example, a 1024x512 texture on an 800x600 screen gives width 1200, x = -200 and y =
	/// -600, so it hangs down from the top anchor and spills 200 px past each side.
	/// </summary>
	void SetUISize(){
		// Caches the fullscreen state so Update can detect a change.
		fullscreen = Screen.fullScreen;
		Rect pixelInset = guiTexture.pixelInset;
		pixelInset.width = (float)guiTexture.texture.width / guiTexture.texture.height * Screen.height;
		pixelInset.height = Screen.height;
		pixelInset.x = -(pixelInset.width - Screen.width)/2;
		pixelInset.y = -Screen.height;
		guiTexture.pixelInset = pixelInset;
	}

	void Start () {

		Lumos.Event("Loaded Game");

		mouse = playerCamera.GetComponent<Mouse>();
		if(!mouse){
			Debug.Log("Cant find mouse script attached to camera.");
		}
		
		
		// Looks the music object up by name so that returning to this scene reuses the persistent
		// one instead of stacking another track.
		bgm = GameObject.Find("BGM");
		if(!bgm){
			bgm = (GameObject)Instantiate(bgmPrefab);
			bgm.name = "BGM";
			DontDestroyOnLoad(bgm);
			bgm.audio.Play();
		}
		
		mouse.UnlockFromChar();
		GameObject.FindWithTag("Player").GetComponent<PartManagment>().ResetArms();

		// Locks the cursor for 1.5 seconds, then releases it.
		StartCoroutine(UnlockHUD());
	}

	IEnumerator UnlockHUD(){
		Screen.lockCursor = true;
		yield return new WaitForSeconds(1.5f);
		Screen.lockCursor = false;
	}

	void Update () {
		// XOR is true only when the fullscreen state differs from the cached one, and SetUISize
		// refreshes the cache, so resizing runs once per change.
		if(Screen.fullScreen ^ fullscreen){
			SetUISize();
		}

		// While the next level loads, this re-attaches the camera to the character and shows the
		// texture until OnLevelWasLoaded hides it.
		if(Application.isLoadingLevel){
			//Making sure the camera is locked back to character
			playerCamera.GetComponent<Mouse>().LockToChar();
			guiTexture.enabled = true;
		}

		if(Input.GetButtonDown("Pause")){
			options = false;
		}
	}

	void OnApplicationQuit(){
		Time.timeScale = 1;
		Lumos.Event("Quit Game");
	}

	void OnLevelWasLoaded(int level){
		guiTexture.enabled = false;
		Time.timeScale = 1;
	}

	void OnGUI(){
		// OnGUI runs several times per frame, and the buttons only change info or options, so a
		// chosen panel persists across frames until it is closed.
		GUI.skin = skin;

		if(options){
			if(GUI.Button(new Rect(50, 50, 140, 70), "Close Options")){
				// Clears the chosen panel so that reopening the options starts with no help shown.
				info = Info.None;
				options = false;
			}
			
			GUI.Box(new Rect(50, 125, 140, 105), "Controls");


			if(GUI.Button(new Rect(55, 150, 130, 35), "Movement")){
				info = Info.Movement;
			}

			if(GUI.Button(new Rect(55, 190, 130, 35), "Switch Arm")){
				info = Info.Switching;
			}
			
			GUI.Box(new Rect(50, 235, 140, 75), "Invert Mouse");
			
			Mouse.xAxisInverted = GUI.Toggle(new Rect(60,255,130,30), Mouse.xAxisInverted, "Horizontal");
			Mouse.yAxisInverted = GUI.Toggle(new Rect(60,280,130,30), Mouse.yAxisInverted, "Vertical");
			
			GUI.Box(new Rect(50, 315, 140, 75), "Mouse Sensitivity");
			
			// Horizontal speed is clamped to 100–500 and vertical speed to 60–200 by the slider
			// ranges.
			Mouse.xSpeed = GUI.HorizontalSlider(new Rect(60, 335, 120, 30), Mouse.xSpeed, 100f, 500f);
			Mouse.ySpeed = GUI.HorizontalSlider(new Rect(60, 360, 120, 30),Mouse.ySpeed, 60f, 200f);
			
			GUI.Box(new Rect(50, 395, 140, 75), "Volume");
			
			AudioListener.volume = GUI.HorizontalSlider(new Rect(60, 420, 120, 25), AudioListener.volume, 0f, 1f);
			
			bgm.audio.mute = GUI.Toggle(new Rect(60,440,130,30), bgm.audio.mute, "BGM");
			
			// The fullscreen toggle is offered only in the web player.
			if(Application.isWebPlayer){
				if(GUI.Button(new Rect(50,475,140,35), "Fullscreen")){
					Screen.fullScreen = !Screen.fullScreen;
				}
			}
			
			GUI.Box(armSelectRect, "Arm Info");
			// Arm buttons are 35 px tall and spaced 40 px apart from 25 px below the box top, so
			// the six of them end 260 px down the 305 px box.
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 25, 100, 35), "Broken")){
				info = Info.Broken;
			}
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 65, 100, 35), "Grabbity")){
				info = Info.Magent;
			}
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 105, 100, 35), "Grow")){
				info = Info.Grow;
			}
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 145, 100, 35), "Shrink")){
				info = Info.Shrink;
			}
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 185, 100, 35), "Cold")){
				info = Info.Cold;
			}
			if(GUI.Button(new Rect(armSelectRect.x + 5, armSelectRect.y + 225, 100, 35), "Heat")){
				info = Info.Heat;
			}

			switch(info){
			case Info.Broken:
				ShowBrokenInfo();
				break;
			case Info.Magent:
				ShowMagentInfo();
				break;
			case Info.Cold:
				ShowColdInfo();
				break;
			case Info.Heat:
				ShowHotInfo();
				break;
			case Info.Grow:
				ShowGrowInfo();
				break;
			case Info.Shrink:
				ShowShrinkInfo();
				break;
			case Info.Movement:
				ShowMovementInfo();
				break;
			case Info.Switching:
				ShowSwitchInfo();
				break;
			case Info.Use:
				ShowUseInfo();
				break;
			}
			// The Close button is drawn only while a panel is open.
			if(info != Info.None){
				InfoCloseButton();
			}
		}
	}

	void InfoCloseButton(){
		// It sits at x 320, y 315, below the label inset (which ends at y 300) and inside the 355
		// px bottom of the info box.
		if(GUI.Button(new Rect(infoRectInset.x, armSelectRect.y + 265, 100, 35), "Close")){
			info = Info.None;
		}
	}

	void ShowBrokenInfo(){
		GUI.Box(infoRect, "Broken Arm");
		GUI.Label(infoRectInset, brokenString);
	}
	void ShowMagentInfo(){
		GUI.Box(infoRect, "Grabbity Arm");
		GUI.Label(infoRectInset, magnetString);
	}
	void ShowColdInfo(){
		GUI.Box(infoRect, "Cold Arm");
		GUI.Label(infoRectInset, coldString);
	}
	void ShowHotInfo(){
		GUI.Box(infoRect, "Hot Arm");
		GUI.Label(infoRectInset, hotString);
	}
	void ShowGrowInfo(){
		GUI.Box(infoRect, "Grow Arm");
		GUI.Label(infoRectInset, growString);
	}
	void ShowShrinkInfo(){
		GUI.Box(infoRect, "Shrink Arm");
		GUI.Label(infoRectInset, shrinkString);
	}
	void ShowMovementInfo(){
		GUI.Box(infoRect, "Controls");
		GUI.Label(infoRectInset, movementString);
	}
	void ShowSwitchInfo(){
		GUI.Box(infoRect, "Switching");
		GUI.Label(infoRectInset, switchString);
	}
	void ShowUseInfo(){
		GUI.Box(infoRect, "Use valves");
		GUI.Label(infoRectInset, useString);
	}
}
