/*
 * Checks how triggers drive outputs. Each test clears the level, wires a door to one trigger,
 * steps time through Host, and reads the door's height or its on flag.
 */
using UnityEngine;
using Xunit;

/// <summary>Trigger and output rules: buttons, doors and MultiTrigger.</summary>
public class SwitchLogicTests {
	[Fact]
	public void ButtonDownOpensDoorAndUpClosesIt() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		Door door = Level.Door(button, new Vector3(5, 0, 0));
		Host.Run(0.5f);
		Assert.Equal(0, door.transform.position.y, 3);

		button.Down();
		// Readings of 1 after one second and 3 after four show the door rising about a unit per
		// second and stopping at 3.
		Host.Run(1);
		Assert.Equal(1, door.transform.position.y, 1);
		Host.Run(3);
		Assert.Equal(3, door.transform.position.y, 3);

		button.Up();
		// Release lowers it at the same rate, from 3 to about 2 after a second, then to 0.
		Host.Run(1);
		Assert.Equal(2, door.transform.position.y, 1);
		Host.Run(3);
		Assert.Equal(0, door.transform.position.y, 3);
	}

	[Fact]
	public void InvertedButtonStartsOnAndPressTurnsOff() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		button.inverted = true;
		Door door = Level.Door(button, Vector3.zero);
		Host.Frame();
		Assert.True(door.on);
		// The flag is read with no frame in between, so the door follows the press at once.
		button.Down();
		Assert.False(door.on);
	}

	[Fact]
	public void MultiTriggerIsOnOnlyWhileEveryTriggerIsOn() {
		Level.Reset();
		Button a = Rig.Button("A", Vector3.zero), b = Rig.Button("B", Vector3.zero);
		GameObject logic = new GameObject("Logic");
		MultiTrigger multi = logic.With<MultiTrigger>();
		multi.triggers.Add(a);
		multi.triggers.Add(b);
		Door door = Level.Door(multi, Vector3.zero);
		Host.Frame();

		// The door turns on only once both A and B are down, and it turns off as soon as either is
		// released.
		a.Down();
		Assert.False(door.on);
		b.Down();
		Assert.True(door.on);
		a.Up();
		Assert.False(door.on);
	}

	[Fact]
	public void OutputIgnoresTriggerItDoesNotListenTo() {
		Level.Reset();
		Button mine = Rig.Button("Mine", Vector3.zero), other = Rig.Button("Other", Vector3.zero);
		Door door = Level.Door(mine, Vector3.zero);
		Host.Frame();
		// Adding the door as an output of another button later does not make it respond, so only
		// the trigger it was built with counts.
		other.AddOutput(door);
		other.Down();
		Assert.False(door.on);
		mine.Down();
		Assert.True(door.on);
	}
}
