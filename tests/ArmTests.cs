/*
 * Each test builds a small level in code, equips one arm on a ready player and aims it at a
 * target. It holds Fire1 through Input.SetButton and advances simulated time with Host.Run or
 * Host.Frame. The assertions check the numbers the arm's receiver reaches, such as scale, fill
 * percentage, gear speed or joint state. Worked rates in the comments come straight from those
 * expected values.
 */
using UnityEngine;
using Xunit;

/// <summary>The grow and shrink, heat and cold, and Grabbity arms.</summary>
public class ArmTests {
	/// <summary>
	/// The plant starts at scale 1.2 with a leaf of local scale 0.5, so the leaf's world scale
	/// starts at 0.6. Its receiver is limited to between 0.5 and 2 on each axis.
	/// </summary>
	static GrowShrinkReciever Plant(Vector3 at) {
		GameObject plant = Level.Box("Plant", at, new Vector3(1.2f, 1.2f, 1.2f));
		plant.tag = "organic";
		Level.Make("Leaf", at + new Vector3(0, 0.4f, 0), plant.transform).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		GrowShrinkReciever reciever = plant.With<GrowShrinkReciever>();
		reciever.maxSize = new Vector3(2, 2, 2);
		reciever.minSize = new Vector3(0.5f, 0.5f, 0.5f);
		return reciever;
	}

	[Fact]
	public void GrowAndShrinkArmsResizeThePlantInRange() {
		Player player = Player.Ready();
		player.Equip("Grow");
		GrowShrinkReciever plant = Plant(new Vector3(0, 1.5f, 4));
		LineRenderer laser = player.Arm(PartManagment.ArmParts.Grow).GetComponentInChildren<LineRenderer>();
		player.AimAt(plant.transform.position);
		Transform leaf = plant.transform.GetChild(0).GetChild(0);

		Input.SetButton("Fire1", true);
		Host.Run(0.5f);
		// Going from 1.2 to 1.45 in 0.5 s means a growth rate of 0.5 per second.
		Assert.Equal(1.45f, plant.transform.localScale.x, 0.001f);
		Assert.True(laser.enabled);
		Host.Run(1.6f);
		// 1.45 plus 1.6 s at 0.5 per second would be 2.25, so the result shows the clamp at
		// maxSize.
		Assert.Equal(new Vector3(2, 2, 2), plant.transform.localScale);
		// The leaf's world scale stays at the starting 0.6 whatever the plant's scale, at both
		// limits.
		Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), leaf.lossyScale);
		Assert.Equal(3, laser.Points[1].magnitude, 0.01f);
		Input.SetButton("Fire1", false);
		Host.Frame();
		Assert.False(laser.enabled);

		player.Equip("Shrink");
		Input.SetButton("Fire1", true);
		// Shrinking from 2 to the 0.5 minimum at the same rate takes 3 s, so 3.2 s reaches the
		// clamp.
		Host.Run(3.2f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), plant.transform.localScale);
		Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), leaf.lossyScale);

		// After the reach is cut to 3, the same plant no longer resizes.
		player.Arm(PartManagment.ArmParts.Shrink).GetComponent<Shrink>().shrinkDistance = 3;
		plant.transform.localScale = Vector3.one;
		Host.Run(0.5f);
		Assert.Equal(Vector3.one, plant.transform.localScale);
	}

	static Door BoilerDoor(out HotColdReciever reciever) {
		GameObject boiler = Level.Box("Boiler", new Vector3(0, 1.5f, 6), Vector3.one);
		Boiler trigger = boiler.With<Boiler>();
		reciever = boiler.GetComponent<HotColdReciever>();
		return Level.Door(trigger, new Vector3(5, 0, 10));
	}

	[Fact]
	public void HeatArmFillsBoilerThatOpensDoorAndItDrainsWhenLetGo() {
		Player player = Player.Ready();
		player.Equip("Heat");
		Door door = BoilerDoor(out HotColdReciever boiler);
		player.AimAt(boiler.transform.position);

		Input.SetButton("Fire1", true);
		Host.Run(2);
		// Reaching 10 percent in 2 s means about 5 percent per second, so the boiler fills in
		// about 20 s and 18.2 s more is enough.
		Assert.Equal(10, boiler.fullpercentage, 0.2f);
		Assert.Equal(0, door.transform.position.y);
		Host.Run(18.2f);
		Assert.True(boiler.full);
		Host.Run(3.5f);
		Assert.Equal(3, door.transform.position.y, 0.001f);

		Input.SetButton("Fire1", false);
		Host.Run(2.5f);
		// Once the button is released, only 2 percent is lost in 2.5 s. The boiler is empty 98 s
		// later, and the door then returns to height 0.
		Assert.Equal(98, boiler.fullpercentage, 0.2f);
		Host.Run(98);
		Assert.True(boiler.empty);
		Host.Run(3.5f);
		Assert.Equal(0, door.transform.position.y, 0.001f);
	}

	[Fact]
	public void HeatArmBeyondItsRangeDoesNothing() {
		Player player = Player.Ready();
		player.Equip("Heat");
		Door door = BoilerDoor(out HotColdReciever boiler);
		// At z = 27 the boiler is too far for the heat arm, so it stays at zero.
		boiler.transform.position = new Vector3(0, 1.5f, 27);
		player.AimAt(boiler.transform.position);
		Input.SetButton("Fire1", true);
		Host.Run(1);
		Assert.Equal(0, boiler.fullpercentage);
	}

	[Fact]
	public void ColdArmSlowsAGearCoolingThatWarmsBackOnRelease() {
		Player player = Player.Ready();
		player.Equip("Cold");
		GearCooling gear = Level.Box("Gear", new Vector3(0, 1.5f, 5), Vector3.one).With<GearCooling>();
		player.AimAt(gear.transform.position);
		Host.Frame();
		Assert.Equal(180, gear.currentSpeed, 0.01f);

		Input.SetButton("Fire1", true);
		Host.Run(4);
		// The gear starts at 180 with a floor of 30. After 4 s of cold, 80 percent of the 150 gap
		// is left (150), after 20 s more the speed is 30, and 10.6 s after release only 15 has
		// come back.
		Assert.Equal(30 + 150 * 0.8f, gear.currentSpeed, 0.5f);
		Host.Run(20);
		Assert.Equal(30, gear.currentSpeed, 0.01f);
		Input.SetButton("Fire1", false);
		Host.Run(10.6f);
		Assert.Equal(30 + 150 * 0.1f, gear.currentSpeed, 0.5f);
	}

	/// <summary>
	/// The handle is the crate's only child, used to check that the grab's layer change reaches
	/// children and that aiming at a child still grabs.
	/// </summary>
	static Rigidbody Crate(Vector3 at) {
		GameObject crate = Level.Box("Crate", at, Vector3.one);
		Level.Box("Handle", at + new Vector3(0, 0.6f, 0), new Vector3(0.2f, 0.2f, 0.2f), crate.transform);
		Rigidbody body = crate.With<Rigidbody>();
		body.mass = 2;
		return body;
	}

	[Fact]
	public void MagnetArmGrabsACrateInReachAndDropsItOnRelease() {
		Player player = Player.Ready();
		player.Equip("Magnet");
		GameObject hand = player.Arm(PartManagment.ArmParts.Magnet);
		HingeJoint joint = hand.hingeJoint;
		Rigidbody crate = Crate(new Vector3(0, 0.5f, 1.5f));
		Host.Run(0.5f);
		player.AimAt(crate.position());

		Input.SetButton("Fire1", true);
		Host.Frame();
		int held = LayerMask.NameToLayer("Held Object");
		Assert.Equal(crate, joint.connectedBody);
		Assert.Equal(100, joint.spring.spring);
		Assert.Equal(held, crate.gameObject.layer);
		Assert.Equal(held, crate.transform.GetChild(0).gameObject.layer);
		Assert.False(crate.useGravity);
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, crate.constraints);
		// A held crate sits one unit along the hand's forward direction.
		Assert.Equal(hand.transform.position + hand.transform.forward, crate.position());

		Input.SetButton("Fire1", false);
		Host.Frame();
		Assert.Null(joint.connectedBody);
		Assert.Equal(0, crate.gameObject.layer);
		Assert.Equal(0, crate.transform.GetChild(0).gameObject.layer);
		Assert.True(crate.useGravity);
		Assert.Equal(RigidbodyConstraints.None, crate.constraints);

		// Again at the handle once it lies on the floor, pressed in a frame too short for a physics step.
		Host.Run(1);
		player.AimAt(crate.transform.GetChild(0).position);
		Input.SetButton("Fire1", true);
		Host.Frame(0.01f);
		Host.Frame(0.01f);
		Assert.Equal(crate, joint.connectedBody);
		// Disabling the MagnetHand releases the crate at once, without another frame.
		hand.GetComponent<MagnetHand>().enabled = false;
		Assert.Null(joint.connectedBody);
		Assert.True(crate.useGravity);
	}

	[Fact]
	public void MagnetArmLeavesUngrabbableOutOfReachAndStoodOnBodies() {
		Player player = Player.Ready(true, new Vector3(0, 1.5f, 0));
		// The kinematic lift spans x and z from -1.5 to 1.5 and y from 0 to 0.5, so the player
		// stands on it and the third target point lies inside it.
		GameObject lift = Level.Box("Lift", new Vector3(0, 0.25f, 0), new Vector3(3, 0.5f, 3));
		lift.With<Rigidbody>().isKinematic = true;
		player.Equip("Magnet");
		HingeJoint joint = player.Arm(PartManagment.ArmParts.Magnet).hingeJoint;
		Rigidbody tagged = Crate(new Vector3(1.2f, 1, 1.2f));
		tagged.tag = "Ungrabbable";
		Rigidbody far = Crate(new Vector3(-2, 1, 4));
		Host.Run(0.5f);
		foreach (Vector3 target in new[] { tagged.position(), far.position(), new Vector3(0, 0.5f, 0.6f) }) {
			player.AimAt(target);
			Input.SetButton("Fire1", true);
			Host.Frame();
			Input.SetButton("Fire1", false);
			Assert.Null(joint.connectedBody);
		}
	}

	[Fact]
	public void CrosshairCentresItsMarkOnTheHit() {
		Player player = Player.Ready();
		Level.Box("Wall", new Vector3(0, 0, 8), new Vector3(10, 10, 1));
		GameObject cross = Level.Make("Crosshair", Vector3.zero);
		GUITexture mark = cross.With<GUITexture>();
		cross.With<Crosshair>();
		player.camera.GetComponent<Mouse>().UnlockFromChar();
		player.camera.transform.position = player.aim.transform.position;
		player.AimAt(new Vector3(3, 2, 8));
		Host.Frame();
		// With the camera at the aim point, the 16 by 16 mark is expected centred on the screen,
		// offset by half its size.
		Assert.Equal(new Rect(Screen.width / 2 - 8, Screen.height / 2 - 8, 16, 16), mark.pixelInset);
	}
}

static class BodyExtensions {
	/// <summary>
	/// Lets the tests read a body's world position directly.
	/// </summary>
	public static Vector3 position(this Rigidbody body) { return body.transform.position; }
}
