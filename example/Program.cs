using System;
using UnityEngine;

/// <summary>
/// Plays one small level: the player walks forward, collects the arms in the order the levels give
/// them, switches to Heat through the Switch menu and heats a boiler until its door has opened.
/// </summary>
static class Program {
	static Player player;
	static HotColdReciever boiler;
	static Door door;

	static void Main() {
		player = Player.Ready();
		GameObject tank = Level.Box("Boiler", new Vector3(0, 1.5f, 14), Vector3.one);
		door = Level.Door(tank.With<Boiler>(), new Vector3(4, 0, 16));
		boiler = tank.GetComponent<HotColdReciever>();
		Report("start");

		Input.SetAxis("Vertical", 1);
		Host.Run(1);
		Input.SetAxis("Vertical", 0);
		Host.Run(0.2f);
		Report("walked forward");

		player.Equip("Heat");
		Report("switched arms");

		player.AimAt(boiler.transform.position);
		Input.SetButton("Fire1", true);
		while (door.transform.position.y < door.travelDistance - 0.01f && Time.time < 60) {
			Host.Run(1);
			Report("heating");
		}
		Input.SetButton("Fire1", false);
		Console.WriteLine(door.transform.position.y >= door.travelDistance - 0.01f ? "The door is open." : "The door did not open.");
	}

	static void Report(string what) {
		string arm = "none";
		foreach (Transform child in player.rightArm) if (child.gameObject.active) arm = child.name.Replace("(Clone)", "");
		Console.WriteLine("{0,6:F1}s  {1,-15} player {2}  arm {3,-6}  boiler {4,5:F1}%  door {5:F2}",
			Time.time, what, player.go.transform.position, arm, boiler.fullpercentage, door.transform.position.y);
	}
}
