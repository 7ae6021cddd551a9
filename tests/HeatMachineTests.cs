/*
 * Exercises HotColdReciever and the parts that read it: platforms and spinners driven by a boiler,
 * a heated gear, a door run by a cooled reciever, and steam gated by a button. The boiler is built
 * on top of a reciever. Hold repeats Heat or Cool once per frame for a span of time. Reciever and
 * Boiler build the objects each test starts from, and every test resets the level first.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The heating and cooling rules: HotColdReciever's states, and what follows a boiler, a cooled object or a trigger.</summary>
public class HeatMachineTests {
	/// <summary>
	/// Calls the action and then advances one frame, Math.Round(seconds / 0.02) times; 2 seconds
	/// gives 100 calls and 20.1 gives 1005.
	/// </summary>
	static void Hold(Action action, float seconds) {
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) { action(); Host.Frame(); }
	}

	/// <summary>
	/// onByDefault is the starting state; at rate 5 the checks below expect about 5 percent per
	/// second of heating, so 20.1 seconds reaches 100.
	/// </summary>
	static HotColdReciever Reciever(bool onByDefault, float rate = 5) {
		HotColdReciever reciever = Level.Make("Reciever", Vector3.zero).With<HotColdReciever>();
		reciever.onByDefault = onByDefault;
		reciever.interactRate = rate;
		return reciever;
	}

	/// <summary>
	/// The Boiler goes on the reciever's own GameObject, so the two share one object; full makes
	/// the reciever start on.
	/// </summary>
	static Boiler Boiler(bool full, float rate = 5) {
		HotColdReciever reciever = Reciever(full, rate);
		return reciever.gameObject.With<Boiler>();
	}

	[Fact]
	public void RecieverHeatsToFullAndDriftsBackAfterTheTimeoutEachWay() {
		Level.Reset();
		HotColdReciever normal = Reciever(false), inverted = Reciever(true);
		Host.Frame();
		Hold(() => normal.Heat(), 20.1f);
		Assert.True(normal.full);
		Assert.Equal(100, normal.fullpercentage);
		Hold(() => { normal.Heat(); inverted.Cool(); }, 2);
		// The inverted reciever starts full, and two seconds of cooling at rate 5 takes it to 90.
		Assert.Equal(90, inverted.fullpercentage, 0.2f);
		// With no input for 2.1 seconds, both drift back toward their default: the normal one
		// falls to 98.4 and the inverted one climbs to 91.5.
		Host.Run(2.1f);
		Assert.Equal(98.4f, normal.fullpercentage, 0.2f);
		Assert.Equal(91.5f, inverted.fullpercentage, 0.2f);
	}

	[Fact]
	public void RecieverIgnoresHeatAndCoolWhileItsTriggerIsOff() {
		Level.Reset();
		Button button = Rig.Button("Valve", Vector3.zero);
		HotColdReciever reciever = Reciever(false);
		reciever.trigger = button;
		Host.Frame();
		Hold(() => reciever.Heat(), 1);
		Assert.Equal(0, reciever.fullpercentage);
		button.Down();
		Hold(() => reciever.Heat(), 1);
		Assert.Equal(5, reciever.fullpercentage, 0.2f);
	}

	[Fact]
	public void RecieverWithoutLimitShrinksPastZero() {
		Level.Reset();
		GrowShrinkReciever plant = Level.Make("Plant", Vector3.zero).With<GrowShrinkReciever>();
		plant.limit = false;
		plant.GrowRate = new Vector3(0.5f, 0.5f, 0.5f);
		Host.Frame();
		for (int i = 0; i < 3; i++) plant.Shrink();
		// With limit off, three shrinks by GrowRate leave a scale of -0.5 on each axis instead of
		// stopping at zero.
		Assert.Equal(new Vector3(-0.5f, -0.5f, -0.5f), plant.transform.localScale);
	}

	[Fact]
	public void BoilerPlatformAndSpinningFollowTheFill() {
		Level.Reset();
		Boiler full = Boiler(true), empty = Boiler(false);
		BoilerPlatform lift = Level.Make("Lift", Vector3.zero).With<BoilerPlatform>(), still = Level.Make("Still", Vector3.zero).With<BoilerPlatform>();
		lift.boiler = full; still.boiler = empty;
		lift.useYaxisMovement = still.useYaxisMovement = true;
		BoilerSpinning fast = Level.Make("Fast", Vector3.zero).With<BoilerSpinning>(), slow = Level.Make("Slow", Vector3.zero).With<BoilerSpinning>();
		fast.boiler = full; slow.boiler = empty;
		Host.Run(3);
		Assert.Equal(2.5f, lift.transform.position.y, 0.1f);
		Assert.Equal(0, still.transform.position.y);
		// The full boiler spins at 180 and the empty one at 30. At 30 degrees per second for 3
		// seconds, the slow spinner reaches the 90-degree yaw checked next.
		Assert.Equal(180, fast.currentSpeed);
		Assert.Equal(30, slow.currentSpeed);
		Assert.Equal(90, slow.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void RotatingPlatformSpinsWhileItsBoilerIsOnAndSnapsBackWhenOff() {
		Level.Reset();
		// At rate 50, 2.1 seconds of heating is enough to turn the boiler on, and the same span of
		// cooling turns it off.
		Boiler boiler = Boiler(false, 50);
		RotatingPlatform platform = Level.Make("Platform", Vector3.zero).With<RotatingPlatform>();
		platform.boiler = boiler;
		platform.xaxisRotationSpeed = 45;
		RotatingPlatform turner = Level.Make("Turner", Vector3.zero).With<RotatingPlatform>();
		turner.boiler = boiler;
		turner.yaxisRotationSpeed = 45;
		HotColdReciever reciever = boiler.GetComponent<HotColdReciever>();
		Host.Run(0.5f);
		Assert.Equal(Quaternion.identity, platform.transform.rotation);
		Hold(() => reciever.Heat(), 2.1f);
		Assert.True(boiler.on);
		Host.Run(1);
		Assert.True(platform.transform.eulerAngles.x > 30);
		Assert.True(turner.transform.eulerAngles.y > 30);
		Hold(() => reciever.Cool(), 2.1f);
		Assert.False(boiler.on);
		// Once the boiler is off, both platforms are back at their exact starting rotation, not
		// merely stopped.
		Assert.Equal(Quaternion.identity, platform.transform.rotation);
		Assert.Equal(Quaternion.identity, turner.transform.rotation);
	}

	[Fact]
	public void GearHeatingAndDoorColdFollowTheirRecievers() {
		Level.Reset();
		GearHeating gear = Level.Box("Gear", Vector3.zero, Vector3.one).With<GearHeating>();
		HotColdReciever heated = gear.GetComponent<HotColdReciever>();
		DoorCold door = Level.Make("Door", Vector3.zero).With<DoorCold>();
		door.cooledObject = Reciever(true);
		door.stationaryTime = 2;
		DoorCold shut = Level.Make("Shut Door", Vector3.zero).With<DoorCold>();
		shut.cooledObject = Reciever(false);
		Host.Frame();
		Assert.Equal(0, gear.currentSpeed);
		Hold(() => heated.Heat(), 2);
		// This door's reciever starts on, so after 2 seconds the door has risen to 3; the door
		// whose reciever is off never moves.
		Assert.Equal(3, door.transform.position.y, 0.01f);
		Assert.Equal(0, shut.transform.position.y);
		Hold(() => heated.Heat(), 8);
		Assert.Equal(90, gear.currentSpeed, 1);
	}

	[Fact]
	public void SteamSpraysWhileItsTriggerIsOff() {
		Level.Reset();
		Button button = Rig.Button("Valve", Vector3.zero);
		GameObject steam = Level.Make("Steam", Vector3.zero);
		steam.With<ParticleEmitter>().emit = false;
		steam.With<AudioSource>();
		steam.With<SteamSpray>().trigger = button;
		Host.Frame();
		// emit was set false above, so true here shows SteamSpray switched it on while the button
		// is up.
		Assert.True(steam.particleEmitter.emit);
		Assert.True(steam.audio.isPlaying);
		button.Down();
		Host.Frame();
		Assert.False(steam.particleEmitter.emit);
		Assert.False(steam.audio.isPlaying);
	}
}
