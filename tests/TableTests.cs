/*
 * Checks the level-2 table and the arms mounted on it. Emitter builds an arm with a "Drop" clip, a
 * particle child that is not emitting and a hidden line child. Plant builds a box with a
 * size-change receiver, standing on y = 0. The table test runs the table through its effect,
 * lowering and turning phases. Each arm test sets a bare arm at the origin and checks what its ray
 * reaches.
 */
using UnityEngine;
using Xunit;

/// <summary>The level-2 table and the mounted arms.</summary>
public class TableTests {
	static GameObject Emitter(string name, float x) {
		GameObject emitter = Level.Make(name, new Vector3(x, 4, 0));
		emitter.Clips(1, "Drop");
		Level.Make("Particles", emitter.transform.position, emitter.transform).With<ParticleEmitter>().emit = false;
		Level.Make("Line", emitter.transform.position, emitter.transform).With<LineRenderer>().enabled = false;
		return emitter;
	}

	static GrowShrinkReciever Plant(float x, float scale) {
		GameObject plant = Level.Box("Plant", new Vector3(x, scale / 2, 0), new Vector3(scale, scale, scale));
		return plant.With<GrowShrinkReciever>();
	}

	[Fact]
	public void TableGrowsAndShrinksWaitsTurnsAndStopsOnItsStopTrigger() {
		Level.Reset();
		Level.Make("Main Camera", new Vector3(0, 5, -10)).Clips(2, "Level 2 Arm Drop");
		Table table = Level.Make("Table", new Vector3(0, 5, 0)).With<Table>();
		table.RotatingPart = Level.Make("Top", new Vector3(0, 5, 0), table.transform).transform;
		table.grow = Emitter("Grow Emitter", -2);
		table.shrink = Emitter("Shrink Emitter", 2);
		table.growPickup = Level.Make("Grow Pickup", Vector3.zero);
		table.shrinkPickup = Level.Make("Shrink Pickup", Vector3.zero);
		Button pressed = Rig.Button("Trigger", Vector3.zero), stop = Rig.Button("Stop", Vector3.zero);
		table.trigger = pressed;
		table.trigger2 = Rig.Button("Trigger 2", Vector3.zero);
		table.stopTrigger = stop;
		GrowShrinkReciever grown = Plant(-2, 0.5f), shrunk = Plant(2, 1);
		ParticleEmitter particles = table.grow.GetComponentInChildren<ParticleEmitter>();
		LineRenderer line = table.shrink.GetComponentInChildren<LineRenderer>();
		Screen.lockCursor = true;

		// Half a second in, both plants are near 0.75, between the grown one's 0.5 start and the
		// shrunk one's 1 start. By 1.5 s the effects are off and the scales have reached 1 and
		// 0.5.
		Host.Run(0.5f);
		Assert.False(table.growPickup.active);
		Assert.True(particles.emit && line.enabled);
		Assert.InRange(grown.transform.localScale.x, 0.7f, 0.8f);
		Assert.InRange(shrunk.transform.localScale.x, 0.7f, 0.8f);
		Host.Run(1);
		Assert.False(particles.emit || line.enabled);
		Assert.Equal(1, grown.transform.localScale.x, 0.001f);
		Assert.Equal(0.5f, shrunk.transform.localScale.x, 0.001f);

		pressed.Down();
		// After the trigger, the table has come down from y 5 to y 2, the top has turned to 90
		// degrees, and the grow particles are running again.
		Host.Run(15);
		Assert.Equal(90, table.RotatingPart.eulerAngles.y, 0.5f);
		Assert.True(particles.emit);
		Assert.Equal(2, table.transform.position.y, 0.001f);

		// The stop trigger acts within the call: the pickups appear and both drop animations start
		// before any frame runs.
		stop.Down();
		Assert.True(table.growPickup.active && table.shrinkPickup.active);
		Assert.Equal("Drop", table.grow.animation.Playing);
		Assert.Equal("Level 2 Arm Drop", GameObject.Find("Main Camera").animation.Playing);
		// Twenty more seconds leave the top at 90 degrees and the particles off, so the table
		// stays stopped.
		Host.Run(20);
		Assert.False(particles.emit);
		Assert.Equal(90, table.RotatingPart.eulerAngles.y, 0.5f);
	}

	[Fact]
	public void MountedLaserEndsAtItsHitAndScalesItsTexture() {
		Level.Reset();
		Level.Box("Wall", new Vector3(0, 0, 10), Vector3.one);
		GameObject beam = Level.Make("Beam", Vector3.zero);
		LineRenderer line = beam.With<LineRenderer>();
		beam.With<AudioSource>();
		beam.With<MountedGrowShrinkLaser>();
		Screen.lockCursor = true;
		Host.Run(0.1f);
		// The wall's near face is at z 9.5, so the line ends there. The texture scale of 0.95
		// equals that length divided by ten.
		Assert.Equal(new Vector3(0, 0, 9.5f), line.Points[1]);
		Assert.Equal(0.95f, line.material.mainTextureScale.x, 0.001f);
		Assert.True(beam.audio.isPlaying);
	}

	[Fact]
	public void MountedColdArmCoolsWhatItsRayHits() {
		Level.Reset();
		HotColdReciever gear = Level.Box("Gear", new Vector3(0, 0, 5), Vector3.one).With<HotColdReciever>();
		gear.onByDefault = true;
		GameObject arm = Level.Make("Cold Arm", Vector3.zero);
		arm.With<AudioSource>();
		Level.Make("Particles", Vector3.zero, arm.transform).With<ParticleEmitter>();
		arm.With<MountedColdArm>();
		Screen.lockCursor = true;
		// Starting on by default, the gear reads about 90 after two seconds under the cold ray.
		Host.Run(2);
		Assert.Equal(90, gear.fullpercentage, 0.3f);
	}

	[Fact]
	public void MountedGrabArmHoldsItsBodyOnHeldObjectUntilDisabled() {
		Level.Reset();
		Rigidbody body = Level.Box("Held", Vector3.zero, Vector3.one).With<Rigidbody>();
		body.gameObject.layer = 3;
		GameObject arm = Level.Make("Grab Arm", Vector3.zero);
		arm.With<HingeJoint>().connectedBody = body;
		MountedGrabArm grab = arm.With<MountedGrabArm>();
		// One frame moves the hinge's connected body to the Held Object layer. Disabling the arm
		// puts back the layer 3 it had before, with no frame needed.
		Host.Frame();
		Assert.Equal(LayerMask.NameToLayer("Held Object"), body.gameObject.layer);
		grab.enabled = false;
		Assert.Equal(3, body.gameObject.layer);
	}
}
