/*
 * Checks the older level scripts one at a time. These cover collapsing floors, vine climbing, and
 * the button room with its table, gun and gate. They also cover the grow table, look-at objects,
 * tree roots, and timed pickups such as the gun drop and shrink ray. Trigger makes a trigger box,
 * and Crate makes a gravity-free body that stays wherever a test moves it. Walkers spend one frame
 * away from every trigger before being moved in, so the move reads as entering.
 */
using UnityEngine;
using Xunit;

/// <summary>The older level scripts converted from UnityScript.</summary>
public class OldLevelTests {
	static GameObject Trigger(string name, Vector3 at, Vector3 size) {
		GameObject go = Level.Box(name, at, size);
		go.collider.isTrigger = true;
		return go;
	}

	static Rigidbody Crate(Vector3 at) {
		Rigidbody crate = Level.Box("Crate", at, Vector3.one).With<Rigidbody>();
		crate.useGravity = false;
		return crate;
	}

	[Fact]
	public void PiecesCollapseOneByOneWhenThePlayerWalksIn() {
		Level.Reset();
		GameObject group = Trigger("Collapse", new Vector3(0, 5, 0), new Vector3(10, 2, 10));
		group.With<AddRigidBody>().isParent = true;
		GameObject[] pieces = new GameObject[3];
		// Three pieces at x = -3, 0 and 3, each a child of the trigger and carrying AddRigidBody.
		for (int i = 0; i < 3; i++) (pieces[i] = Level.Box("Piece", new Vector3(i * 3 - 3, 5, 0), new Vector3(1, 0.5f, 1), group.transform)).With<AddRigidBody>();
		GameObject other = Trigger("Other Group", new Vector3(20, 5, 0), new Vector3(4, 2, 4));
		other.With<PlayerCollisions>();
		GameObject loose = Level.Box("Loose", new Vector3(20, 5, 0), Vector3.one, other.transform);
		loose.With<AddRigidBody>();
		GameObject player = Rig.Walker(new Vector3(0, 20, 0));
		Host.Frame();
		// After a frame clear of the trigger, the walker is dropped inside it.
		player.transform.position = new Vector3(0, 6, 4.5f);
		Host.Run(0.75f);
		// Within 0.75 seconds the parent trigger is destroyed, and every piece is unparented,
		// given a rigidbody and already falling.
		Assert.False(group);
		foreach (GameObject piece in pieces) {
			Assert.Null(piece.transform.parent);
			Assert.NotNull(piece.rigidbody);
			Assert.True(piece.transform.position.y < 5);
		}
		Host.Run(3);
		foreach (GameObject piece in pieces) {
			// Three seconds later AddRigidBody has removed itself, but the rigidbody it added
			// stays.
			Assert.Null(piece.GetComponent<AddRigidBody>());
			Assert.NotNull(piece.rigidbody);
		}
		player.transform.position = new Vector3(20, 6, 1.5f);
		Host.Run(0.75f);
		// Walking into a group that has PlayerCollisions also gives its child a rigidbody.
		Assert.NotNull(loose.rigidbody);
	}

	[Fact]
	public void PlayerClimbsAVineAndJumpsOff() {
		Level.Reset();
		GameObject vineCamera = Level.Make("VineCamera", new Vector3(0, 3, -6));
		GameObject player = Level.Make("Player", new Vector3(5, 1, 0));
		player.tag = "Player";
		Level.Make("Legs", new Vector3(5, 0.5f, 0), player.transform);
		InputController input = player.With<InputController>();
		input.platform = true;
		player.With<Climbing>();
		Level.Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
		Trigger("Vine", new Vector3(0, 5, 0), new Vector3(2, 10, 2)).tag = "climb";
		Trigger("Next Vine", new Vector3(2, 5, 0), new Vector3(2, 10, 2)).tag = "climb";
		Host.Run(0.3f);
		// VineCamera is switched off during start-up, before any climbing.
		Assert.False(vineCamera.active);
		player.transform.position = new Vector3(0, 1, 0);
		Host.Frame();
		PlatformCharacterMotor motor = player.GetComponent<PlatformCharacterMotor>();
		// Touching a climb-tagged trigger hands control to Climbing: the input controller and the
		// motor are both disabled, a rigidbody without gravity is used, and the vine camera and
		// help text come on.
		Assert.False(input.enabled || motor.enabled);
		Assert.False(player.rigidbody.useGravity);
		Assert.Equal("WASD to move\nspace to disembark the ride (needs work)", TextHandler.text);
		Assert.True(vineCamera.active);

		Input.SetAxis("Vertical", 1);
		Input.SetKey("w", true);
		Host.Run(1);
		Input.SetKey("w", false);
		// One second of holding up climbs from 1 to about 3.5, with the vine camera kept within 5
		// degrees of the player.
		Assert.Equal(3.5f, player.transform.position.y, 0.1f);
		Assert.True(Vector3.Angle(vineCamera.transform.forward, player.transform.position - vineCamera.transform.position) < 5);
		// Across onto the overlapping vine and off the first: still climbing.
		player.transform.position = new Vector3(1, 3.5f, 0);
		Host.Frame();
		player.transform.position = new Vector3(2.5f, 3.5f, 0);
		Host.Frame();
		Assert.False(input.enabled);
		Assert.NotNull(player.rigidbody);

		// Jumping off moves the player to z 3, removes the rigidbody, gives control back and
		// switches the vine camera off again.
		Input.SetAxis("Jump", 1);
		Input.SetKey("space", true);
		Host.Frame();
		Assert.Equal(3, player.transform.position.z, 0.001f);
		Assert.Null(player.rigidbody);
		Assert.True(input.enabled && motor.enabled);
		Assert.False(vineCamera.active);
	}

	[Fact]
	public void OldButtonRoomMovesTableAndGunAndGate() {
		Level.Reset();
		Transform[] spots = new Transform[3], gunSpots = new Transform[3];
		for (int i = 0; i < 3; i++) {
			spots[i] = Level.Make("Spot", new Vector3(10, i * 2, 0)).transform;
			gunSpots[i] = Level.Make("Gun Spot", new Vector3(12, i * 2, 0)).transform;
		}
		GameObject main = Trigger("Button", Vector3.zero, new Vector3(2, 1, 2)), second = Trigger("Button 2", new Vector3(5, 0, 0), new Vector3(2, 1, 2));
		ButtonScript script = main.With<ButtonScript>();
		script.table = Level.Make("Table", spots[0].position).transform;
		script.gun = Level.Make("Gun", gunSpots[0].position).transform;
		script.positions = spots; script.gunPositions = gunSpots;
		second.With<Button2Script>().mainButton = main;
		Renderer light = Level.Make("Light", Vector3.zero, main.transform).With<Renderer>();
		light.gameObject.With<ColorChange>();
		Rigidbody crate = Crate(new Vector3(0, 3, 0)), other = Crate(new Vector3(5, 3, 0));
		Host.Frame();

		// With the crate dropped onto the main button, within 2.5 seconds it is renamed stone, the
		// light turns green, and table and gun reach their second spots.
		crate.transform.position = Vector3.zero;
		Host.Run(2.5f);
		Assert.Equal("stone", crate.name);
		Assert.Equal(Color.green, light.material.color);
		Assert.Equal(spots[1].position, script.table.position);
		Assert.Equal(gunSpots[1].position, script.gun.position);
		// A second crate on Button 2 sends the table on to the third spot.
		other.transform.position = new Vector3(5, 0, 0);
		Host.Run(2.5f);
		Assert.Equal(spots[2].position, script.table.position);
		other.transform.position = new Vector3(5, 3, 0);
		crate.transform.position = new Vector3(0, 3, 0);
		// With both buttons cleared, the table returns to the first spot and the light goes red
		// within five seconds.
		Host.Run(5);
		Assert.Equal(spots[0].position, script.table.position);
		Assert.Equal(Color.red, light.material.color);

		GameObject player = Rig.Walker(new Vector3(0, 0, 0));
		Host.Frame();
		// The walker stands on the button for a single frame and is then lifted away, yet the
		// table still moves to its second spot.
		player.transform.position = new Vector3(0, 10, 0);
		Host.Run(2.5f);
		Assert.Equal(spots[1].position, script.table.position);

		GameObject pad = Trigger("Pad", new Vector3(-5, 0, 0), new Vector3(2, 1, 2));
		PlatformTrigger gate = pad.With<PlatformTrigger>();
		gate.gate = Level.Make("Gate", new Vector3(-10, 0, 0)).transform;
		Rigidbody weight = Crate(new Vector3(-5, 3, 0));
		Host.Frame();
		weight.transform.position = new Vector3(-5, 0, 0);
		// With the weight on the pad, the gate rises about 2 per second and stops at 5; it sinks
		// back to 0 once the weight is gone.
		Host.Run(1);
		Assert.Equal(2, gate.gate.position.y, 0.05f);
		Host.Run(2);
		Assert.Equal(5, gate.gate.position.y, 0.001f);
		weight.transform.position = new Vector3(-5, 3, 0);
		Host.Run(3);
		Assert.Equal(0, gate.gate.position.y, 0.001f);
		gate.OtherButtonDown();
		// OtherButtonDown sets yPos to 10 directly, with no frame run.
		Assert.Equal(10, gate.yPos);
	}

	[Fact]
	public void GrowTableGrowsWaitsShrinksAndTurns() {
		Level.Reset();
		GrowShrinkReciever plant = Level.Box("Plant", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)).With<GrowShrinkReciever>();
		plant.tag = "organic";
		plant.maxSize = new Vector3(10, 10, 10);
		TableScirpt table = Level.Make("Table", new Vector3(0, 10, 0)).With<TableScirpt>();
		table.table = table.gameObject;
		table.particle = Level.Make("Particles", Vector3.zero);
		Screen.lockCursor = true;
		// The particles come on within two seconds, and the plant grows to 2.5 by about four
		// seconds. It holds that size for about ten more, then shrinks back to 0.5, and the table
		// ends up turned between 45 and 90 degrees.
		Host.Run(2);
		Assert.True(table.particle.active);
		Host.Run(2.1f);
		Assert.Equal(2.5f, plant.transform.localScale.x, 0.02f);
		Assert.False(table.particle.active);
		Host.Run(9.8f);
		Assert.Equal(2.5f, plant.transform.localScale.x, 0.02f);
		Host.Run(4.2f);
		Assert.Equal(0.5f, plant.transform.localScale.x, 0.02f);
		Host.Run(3);
		Assert.InRange(table.transform.eulerAngles.y, 45, 90);
	}

	[Fact]
	public void LookAtCamerasFaceTheirTargetsAndTreeRootsKeepApart() {
		Level.Reset();
		Transform target = Level.Make("Target", new Vector3(5, 0, 5)).transform;
		LookAt look = Level.Make("Look", Vector3.zero).With<LookAt>();
		SmoothLookAt smooth = Level.Make("Smooth", Vector3.zero).With<SmoothLookAt>();
		look.target = smooth.target = target;
		smooth.smooth = true;
		GameObject trunk = Level.Box("Trunk", Vector3.zero, Vector3.one);
		trunk.With<Rigidbody>().useGravity = false;
		// The root overlaps the gravity-free trunk by 0.6, yet with TreeIgnoreCollision the trunk
		// is never pushed off the origin.
		trunk.With<TreeIgnoreCollision>().roots = new[] { Level.Box("Root", new Vector3(0, -0.4f, 0), Vector3.one).collider };
		Host.Frame();
		// The target lies at (5, 0, 5), so LookAt faces a 45-degree yaw on the first frame, while
		// SmoothLookAt has only turned a few degrees and needs about two seconds to catch up.
		Assert.Equal(45, look.transform.eulerAngles.y, 0.1f);
		Assert.InRange(smooth.transform.eulerAngles.y, 1, 10);
		Host.Run(2);
		Assert.Equal(45, smooth.transform.eulerAngles.y, 0.5f);
		Assert.Equal(Vector3.zero, trunk.transform.position);
		Host.Run(3);
		// By five seconds the smooth look-at object has been destroyed.
		Assert.False(smooth);
	}

	[Fact]
	public void DelayedBodiesMeshColliderGunDropAndShrinkRay() {
		Level.Reset();
		Addrigidbodyatstart late = Level.Box("Late", new Vector3(0, 50, 0), Vector3.one).With<Addrigidbodyatstart>();
		late.addTime = 1;
		GameObject vine = Level.Make("Vine", new Vector3(-20, 0, 0));
		Trigger("Vine Trigger", new Vector3(-20, 0, 0), Vector3.one).With<AddMeshCollider>().vine = vine;
		GameObject drop = Trigger("Drop", new Vector3(20, 0, 0), Vector3.one);
		Gundrop gundrop = drop.With<Gundrop>();
		gundrop.gun = Level.Make("Gun", Vector3.zero);
		gundrop.cameraGun = Level.Make("Gun Camera", Vector3.zero);
		gundrop.gunAttached = Level.Make("Attached Gun", new Vector3(20, 30, 0));
		gundrop.arm = Level.Make("Arm", Vector3.zero);
		ShrinkRayInstantiate ray = Trigger("Ray", new Vector3(40, 0, 0), Vector3.one).With<ShrinkRayInstantiate>();
		ray.gun = gundrop.gun;
		GameObject player = Rig.Walker(new Vector3(0, 20, 0));
		Host.Frame();
		Assert.False(gundrop.gun.active);
		player.transform.position = new Vector3(-20, 0, 0);
		Host.Frame();
		player.transform.position = new Vector3(20, 0, 0);
		// After entering the drop at about 0.9 seconds, both guns are shown, but the late body and
		// the vine's mesh collider are still absent. By 2.1 the attached gun has a rigidbody, and
		// by 3.1 the late body and mesh collider exist. The arm lasts past 5.1 and is gone by 7.2.
		Host.Run(0.9f);
		Assert.Null(late.rigidbody);
		Assert.True(gundrop.gun.active && gundrop.cameraGun.active);
		Assert.Null(vine.GetComponent<MeshCollider>());
		Host.Run(1.2f);
		Assert.NotNull(gundrop.gunAttached.rigidbody);
		Host.Run(1);
		Assert.NotNull(late.rigidbody);
		Assert.NotNull(vine.GetComponent<MeshCollider>());
		Host.Run(2);
		Assert.True(gundrop.arm);
		Host.Run(2.1f);
		Assert.False(gundrop.arm);
		Assert.False(gundrop.cameraGun.active);
		Assert.False(late);

		// An organic body dropped into the shrink-ray trigger destroys the gun within a second.
		Level.Box("Seed", new Vector3(40, 3, 0), Vector3.one).With<Rigidbody>().tag = "organic";
		Host.Run(1);
		Assert.False(ray.gun);
	}
}
