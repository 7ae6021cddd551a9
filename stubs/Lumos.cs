// Stand-in for Lumos, the analytics service the game reports to. Nothing is sent anywhere: each
// event name is kept, in order, for the host to read, and logged.
using System.Collections.Generic;

public static class Lumos {
	/// <summary>The events reported so far, in order.</summary>
	public static readonly List<string> events = new List<string>();

	public static void Event(string name) {
		events.Add(name);
		UnityEngine.Debug.Log("Lumos event: " + name);
	}
}
