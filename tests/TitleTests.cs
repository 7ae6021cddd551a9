/*
 * Covers the title menu, its options window and the pause screen. Title builds the title scene at
 * 1280x720 with the menu rows stacked from y 3 to 0, each giving the height the cogs move to. It
 * gives the player the magnet and runs one frame before the tests assert. Mouse events go through
 * Host.Mouse, and GUI controls are driven by their labels.
 */
using UnityEngine;
using Xunit;

/// <summary>The title menu with its options, and the pause screen.</summary>
public class TitleTests {
	class Title {
		public Player player = new Player();
		public GameObject title = Level.Make("GUI Title", Vector3.zero), cogs = Level.Make("Cogs", Vector3.zero);
		public GUITexture backdrop;
		public MenuMouseOver start, options, quit, credits;

		public Title() {
			Screen.width = 1280; Screen.height = 720;
			backdrop = title.With<GUITexture>();
			backdrop.texture = new Texture2D(2048, 1024);
			GameObject bgm = Host.Prefab("BGM Prefab");
			bgm.With<AudioSource>();
			title.With<HUDTitle>().bgmPrefab = bgm;
			GameObject background = Level.Make("Title Background", Vector3.zero);
			background.With<GUITexture>().texture = backdrop.texture;
			background.With<TitleBackground>();
			cogs.With<Cogs>();
			start = Menu(MenuMouseOver.Buttons.Start, 3);
			options = Menu(MenuMouseOver.Buttons.Options, 2);
			credits = Menu(MenuMouseOver.Buttons.Credits, 1);
			quit = Menu(MenuMouseOver.Buttons.Quit, 0);
			player.parts.AddWeapon("1 - Magnet");
			Host.Frame();
		}

		MenuMouseOver Menu(MenuMouseOver.Buttons kind, float y) {
			MenuMouseOver menu = Level.Make(kind.ToString(), new Vector3(-3, y, 0)).With<MenuMouseOver>();
			menu.button = kind;
			menu.cogs = cogs.GetComponent<Cogs>();
			return menu;
		}
	}

	[Fact]
	public void TitleMenuOptionsAndStart() {
		Level.Reset();
		Title scene = new Title();
		GameObject bgm = GameObject.Find("BGM");
		Assert.True(bgm.audio.isPlaying);
		Assert.Equal(new[] { "Got Magnet Arm", "Loaded Game" }, Lumos.events);
		// A 2:1 texture at 720 pixels high is 1440 wide, and it is centred by the x offset (1280 -
		// 1440) / 2 = -80.
		Assert.Equal(new Rect(-80, -720, 1440, 720), scene.backdrop.pixelInset);
		Assert.Equal(new Rect(-80, -720, 1440, 720), GameObject.Find("Title Background").guiTexture.pixelInset);
		Assert.True(Screen.lockCursor);
		// Pressing Switch shows "Broken". After 1.5 s the cursor is free and the camera sits at
		// (0, 2, -5).
		Input.SetButton("Switch", true);
		Host.Frame();
		Input.SetButton("Switch", false);
		Assert.True(GUI.Shows("Broken"));
		Host.Run(1.5f);
		Assert.False(Screen.lockCursor);
		Assert.Equal(new Vector3(0, 2, -5), scene.player.camera.transform.position);

		Host.Mouse(scene.options.gameObject, "OnMouseEnter");
		Assert.Equal(2, scene.cogs.transform.position.y);
		Host.Mouse(scene.options.gameObject, "OnMouseUp");
		Host.Frame();
		Assert.True(GUI.Shows("Close Options"));
		foreach (string click in new[] { "Movement", "Horizontal", "BGM" }) GUI.Click(click);
		// Slider 0 is the one whose value shows up as Mouse.xSpeed.
		GUI.Slide(0, 300);
		Host.Frame();
		Host.Frame();
		Assert.Contains(GUI.Drawn, e => e.kind == "Label" && e.text.StartsWith("W - Move Forward"));
		Assert.True(Mouse.xAxisInverted);
		Assert.Equal(300, Mouse.xSpeed);
		Assert.True(bgm.audio.mute);
		// While the options window is open, the Start row neither moves the cogs nor loads a
		// level.
		Host.Mouse(scene.start.gameObject, "OnMouseEnter");
		Host.Mouse(scene.start.gameObject, "OnMouseUp");
		Host.Frame();
		Assert.Equal(2, scene.cogs.transform.position.y);
		Assert.Equal(0, Application.loadedLevel);
		GUI.Click("Close Options");
		Host.Frame();
		Host.Frame();
		Assert.False(GUI.Shows("Close Options"));

		// These objects are kept through the load so that the player, camera and GUI can still be
		// checked afterwards.
		foreach (GameObject kept in new[] { scene.player.go, scene.player.camera, GameObject.Find("GUI") }) Object.DontDestroyOnLoad(kept);
		// Start locks the cursor within the call. The level changes only on the next frame, which
		// destroys the title and keeps the BGM.
		Host.Mouse(scene.start.gameObject, "OnMouseUp");
		Assert.True(Screen.lockCursor);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(scene.backdrop.enabled);
		Assert.False(scene.title);
		Assert.True(bgm);
		Transform camera = scene.player.camera.transform;
		// The camera ends five units behind the player along its own forward axis.
		Assert.Equal(scene.player.go.transform.position - camera.forward * 5, camera.position);
	}

	[Fact]
	public void CreditsLoadsLevelSixAndQuitQuits() {
		Level.Reset();
		Title scene = new Title();
		Host.Mouse(scene.credits.gameObject, "OnMouseUp");
		Host.Frame();
		Assert.Equal(6, Application.loadedLevel);

		Level.Reset();
		scene = new Title();
		// Quit needs no frame: the application quits and "Quit Game" is appended to the two
		// start-up events.
		Host.Mouse(scene.quit.gameObject, "OnMouseUp");
		Assert.True(Application.HasQuit);
		Assert.Equal(new[] { "Got Magnet Arm", "Loaded Game", "Quit Game" }, Lumos.events);
	}

	[Fact]
	public void PauseScreenStopsTimeUntilUnpaused() {
		Level.Reset();
		GameObject pause = Level.Make("Pause", Vector3.zero);
		pause.With<LockCursor>();
		// One frame in, the pause screen has stopped time and offers Unpause and Quit.
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(GUI.Shows("Unpause") && GUI.Shows("Quit"));
		// Unpause locks the cursor on the next frame and restores time scale 1 a frame after that.
		GUI.Click("Unpause");
		Host.Frame();
		Assert.True(Screen.lockCursor);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);

		Input.SetButton("Pause", true);
		Host.Frame();
		Input.SetButton("Pause", false);
		Assert.False(Screen.lockCursor);
		Assert.Equal(0, Time.timeScale);
		// Clicking the pause object itself also resumes, one frame later.
		Host.Mouse(pause, "OnMouseDown");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);

		Input.SetButton("Pause", true);
		Host.Frame();
		GUI.Click("Quit");
		Host.Frame();
		Assert.True(Application.HasQuit);
	}
}
