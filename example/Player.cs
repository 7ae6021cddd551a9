using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player as a level holds it: the object tagged Player with its motor, status and parts, the
/// part and arm prefabs, "Main Camera", "Aim Position", "GUI" and a floor.
/// </summary>
public class Player {
	public static readonly string[] Arms = { "Broken", "Magnet", "Grow", "Shrink", "Cold", "Heat" };
	public GameObject go, camera, aim, floor;
	public InputController input;
	public PartManagment parts;
	public Transform rightArm, legs;
	public AudioClip jump = new AudioClip("jump"), land = new AudioClip("land");
	public AudioClip metal = new AudioClip("metal"), dirt = new AudioClip("dirt"), stone = new AudioClip("stone");

	public Player(bool platform = true, Vector3? at = null) {
		floor = Level.Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60));
		camera = Level.Make("Main Camera", new Vector3(0, 2, -5));
		camera.tag = "MainCamera";
		camera.With<Camera>();
		camera.With<Mouse>();
		go = Level.Make("Player", at ?? new Vector3(0, 1, 0));
		go.tag = "Player";
		if (!platform) go.With<CapsuleCollider>();
		foreach (string part in new[] { "Chest", "Head", "Legs", "Left Arm", "Right Arm" })
			Level.Make(part, go.transform.position + new Vector3(0, part == "Head" ? 0.8f : part == "Legs" ? -0.5f : 0.3f, 0), go.transform);
		aim = Level.Make("Aim Position", go.transform.position + new Vector3(0, 0.5f, 0), go.transform);
		aim.With<Aim>();
		input = go.With<InputController>();
		input.platform = platform;
		go.With<PlayerStatus>();
		parts = go.With<PartManagment>();
		parts.chest = Part("Chest");
		parts.head = Part("Head");
		parts.leftArm = Part("Left Arm");
		parts.leg = Legs();
		parts.rightArms = new List<GameObject>();
		foreach (string arm in Arms) parts.rightArms.Add(Arm(arm));
		Level.Make("GUI", Vector3.zero).With<HUD>();
		rightArm = go.transform.FindChild("Right Arm");
		legs = go.transform.FindChild("Legs");
	}

	static GameObject Part(string name) {
		GameObject prefab = Host.Prefab(name + " Part");
		prefab.With<MeshFilter>();
		return prefab;
	}

	/// <summary>PartAnimation with the clips it names, on a part prefab.</summary>
	static PartAnimation Animated(GameObject prefab) {
		Animation clips = prefab.Clips(0.5f, "Idle", "Run", "Jump", "Retract", "Attack");
		PartAnimation animation = prefab.With<PartAnimation>();
		animation.idleAnimation = clips.clips[0];
		animation.runAnimation = clips.clips[1];
		animation.jumpPoseAnimation = clips.clips[2];
		animation.retractAnimation = clips.clips[3];
		animation.attackAnimation = clips.clips[4];
		return animation;
	}

	GameObject Legs() {
		GameObject prefab = Part("Legs");
		Animated(prefab);
		prefab.With<AudioSource>();
		LegSounds sounds = prefab.With<LegSounds>();
		sounds.metal = metal; sounds.dirt = dirt; sounds.stone = stone;
		GameObject jets = Level.Make("Jets", Vector3.zero, prefab.transform);
		jets.With<ParticleEmitter>().emit = false;
		jets.With<AudioSource>();
		JumpParticles particles = jets.With<JumpParticles>();
		particles.jump = jump; particles.land = land;
		return prefab;
	}

	/// <summary>A right arm prefab with the components and children its script looks up.</summary>
	static GameObject Arm(string name) {
		GameObject prefab = Part(name);
		prefab.name = name;
		Animated(prefab);
		if (name == "Broken") return prefab;
		prefab.With<AudioSource>();
		GameObject particles = Level.Make("Particles", Vector3.zero, prefab.transform);
		particles.With<ParticleEmitter>().emit = false;
		particles.With<AudioSource>();
		switch (name) {
		case "Magnet": prefab.With<MagnetHand>(); break;
		case "Cold": prefab.With<Cold>(); break;
		case "Heat": prefab.With<Heat>(); break;
		default:
			GameObject laser = Level.Make("Laser", Vector3.zero, prefab.transform);
			laser.With<LineRenderer>();
			laser.With<AudioSource>();
			laser.With<GrowShrinkLaser>();
			if (name == "Grow") prefab.With<Grow>(); else prefab.With<Shrink>();
			break;
		}
		return prefab;
	}

	/// <summary>The arm object under Right Arm, by its place in the list.</summary>
	public GameObject Arm(PartManagment.ArmParts arm) { return rightArm.GetChild((int)arm).gameObject; }

	/// <summary>Collects the arms up to this one in the order the levels give them, and picks it through the Switch menu.</summary>
	public void Equip(string arm) {
		for (int i = 1; i <= System.Array.IndexOf(Arms, arm); i++) parts.AddWeapon(Arms[i]);
		Input.SetButton("Switch", true);
		Host.Frame();
		GUI.Click(arm);
		Host.Frame();
		Input.SetButton("Switch", false);
		Host.Run(1.5f);
	}

	/// <summary>Turns the camera so that the aim, along its forward, points from Aim Position at a point.</summary>
	public void AimAt(Vector3 point) {
		camera.GetComponent<Mouse>().UnlockFromChar();
		camera.transform.rotation = Quaternion.LookRotation(point - aim.transform.position);
		Host.Frame();
	}

	/// <summary>The player, set up and standing, with the cursor locked.</summary>
	public static Player Ready(bool platform = true, Vector3? at = null) {
		Level.Reset();
		Player player = new Player(platform, at);
		Screen.lockCursor = true;
		Host.Run(1.5f);
		return player;
	}
}
