using UnityEngine;

/// <summary>Builds the objects a level would hold, in code, as a scene would hold them.</summary>
public static class Level {
	/// <summary>An empty scene, with the game's own static settings back at their defaults.</summary>
	public static void Reset() {
		Host.Reset();
		TextHandler.text = string.Empty;
		Mouse.xSpeed = 250; Mouse.ySpeed = 120;
		Mouse.xAxisInverted = Mouse.yAxisInverted = false;
	}

	public static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static GameObject Box(string name, Vector3 position, Vector3 scale, Transform parent = null) {
		GameObject go = Make(name, position, parent);
		go.transform.localScale = scale;
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static T With<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static Animation Clips(this GameObject go, float length, params string[] names) {
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(new AnimationClip(name, length), name);
		return animation;
	}

	public static Door Door(Trigger trigger, Vector3 position) {
		Door door = Make("Door", position).With<Door>();
		door.trigger = trigger;
		return door;
	}
}
