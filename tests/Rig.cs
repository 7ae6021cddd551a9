using UnityEngine;

/// <summary>The test-only pieces of a level: a pressable Button and a plain walker tagged Player.</summary>
static class Rig {
	/// <summary>A Button with its "Take 001" clip, as the button prefab holds it.</summary>
	public static Button Button(string name, Vector3 position) {
		GameObject go = Level.Make(name, position);
		go.Clips(1, "Take 001");
		return go.With<Button>();
	}

	/// <summary>An object tagged Player on a CharacterController, for the triggers that wait for the player.</summary>
	public static GameObject Walker(Vector3 at) {
		GameObject player = Level.Make("Player", at);
		player.tag = "Player";
		player.With<CharacterController>();
		return player;
	}
}
