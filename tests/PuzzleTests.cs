/*
 * Checks the puzzle parts that act on triggers. These are a button cap pressed by a crate, and
 * doors, lamps, lights and textures switched by a button. Also covered are platforms and gears
 * that move only while on, a slot that accepts just one object, and a MultiOutput with nothing to
 * read. Rig.Button and Level.Door are the shared builders, and Button.Down and Button.Up change a
 * trigger at once, with no frame needed.
 */
using UnityEngine;
using Xunit;

/// <summary>Buttons, doors, lights, platforms and gears.</summary>
public class PuzzleTests {
	[Fact]
	public void CrateOnButtonCapOpensDoorAndTakingItAwayClosesIt() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		button.gameObject.With<BoxCollider>().size = new Vector3(1.5f, 0.2f, 1.5f);
		GameObject cap = Level.Box("Cap", new Vector3(0, 0.4f, 0), new Vector3(1, 0.1f, 1), button.transform);
		cap.layer = 2;
		cap.With<Renderer>();
		Rigidbody capBody = cap.With<Rigidbody>();
		capBody.useGravity = false;
		// The cap may only move along y and has no gravity.
		capBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		cap.With<ButtonCap>();
		Door door = Level.Door(button, new Vector3(5, 0, 0));
		GameObject crate = Level.Box("Crate", new Vector3(0, 1, 0), Vector3.one);
		crate.With<Rigidbody>();

		// With the crate resting on the cap, the cap turns green within a second, and the door
		// reaches 3 about three seconds later.
		Host.Run(1);
		Assert.Equal(Color.green, cap.renderer.material.color);
		Host.Run(3);
		Assert.Equal(3, door.transform.position.y, 0.05f);

		crate.transform.position = new Vector3(10, 1, 0);
		Host.Frame();
		// Lifting the crate away turns the cap red on the very next frame and lets the door close
		// to 0.
		Assert.Equal(Color.red, cap.renderer.material.color);
		Host.Run(3.1f);
		Assert.Equal(0, door.transform.position.y, 0.001f);
	}

	[Fact]
	public void LightsAndMaterialsShowOnAndOffWithTheParentsTriggerBorrowed() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		GameObject lamp = Level.Make("Lamp", Vector3.zero);
		lamp.With<Renderer>();
		lamp.With<LightFixture>().trigger = button;
		// The screen has no trigger of its own; as a child of the lamp, it follows the lamp's
		// button.
		GameObject screen = Level.Make("Screen", Vector3.zero, lamp.transform);
		screen.With<Renderer>();
		MaterialChanger changer = screen.With<MaterialChanger>();
		changer.onTexture = new Texture2D(1, 1);
		changer.offTexture = new Texture2D(1, 1);
		GameObject bulb = Level.Make("Bulb", Vector3.zero);
		bulb.With<Light>();
		bulb.With<LightSwitcher>().trigger = button;
		Host.Frame();

		// No frame runs between pressing and the checks, so lamp, bulb and texture change at once;
		// Assert.Same requires the very texture objects assigned above.
		button.Down();
		Assert.Equal(Color.green, lamp.renderer.material.color);
		Assert.Equal(Color.green, bulb.light.color);
		Assert.Same(changer.onTexture, screen.renderer.material.mainTexture);
		button.Up();
		Assert.Equal(Color.red, lamp.renderer.material.color);
		Assert.Equal(Color.red, bulb.light.color);
		Assert.Same(changer.offTexture, screen.renderer.material.mainTexture);
	}

	[Fact]
	public void PlatformFollowsItsCurveOnlyWhileOn() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		Platform platform = Level.Make("Platform", Vector3.zero).With<Platform>();
		platform.trigger = button;
		platform.useYaxisMovement = true;
		Platform tilted = Level.Make("Tilted", Vector3.zero).With<Platform>();
		tilted.transform.rotation = Quaternion.Euler(90, 0, 0);
		tilted.trigger = button;
		tilted.useRotation = true;
		// Lying 90 degrees about x, this platform turns 30 degrees per second about its own up
		// axis. After 3 seconds its up still points along world forward, and its right has swung
		// 90 degrees.
		tilted.rotation.yaxisRotationSpeed = 30;
		Host.Run(1);
		Assert.Equal(0, platform.transform.position.y);
		// Before the button is pressed, the platform has not moved but is already tagged
		// Ungrabbable.
		Assert.Equal("Ungrabbable", platform.tag);
		button.Down();
		Host.Run(3);
		Assert.Equal(2.5f, platform.transform.position.y, 0.1f);
		Assert.True(Vector3.Angle(tilted.transform.up, Vector3.forward) < 0.5f);
		Assert.Equal(90, Vector3.Angle(tilted.transform.right, Vector3.right), 1);
		button.Up();
		// After release the platform holds where it stopped.
		float y = platform.transform.position.y;
		Host.Run(1);
		Assert.Equal(y, platform.transform.position.y);
	}

	[Fact]
	public void GearsTurnFollowTheirDriverAndMove() {
		Level.Reset();
		Button button = Rig.Button("Button", Vector3.zero);
		GearSpinning driver = Level.Make("Driver", Vector3.zero).With<GearSpinning>();
		GearMatching stopped = Level.Make("Stopped", Vector3.zero).With<GearMatching>();
		stopped.trigger = button;
		stopped.gear = driver;
		GearMatching follower = Level.Make("Follower", Vector3.zero).With<GearMatching>(), idle = Level.Make("Idle", Vector3.zero).With<GearMatching>();
		follower.gear = driver; follower.ratio = 2; follower.oppositeDirection = true;
		idle.gear = stopped;
		GearMovement mover = Level.Make("Mover", Vector3.zero).With<GearMovement>();
		mover.gear = driver;
		GearSpinning tilted = Level.Make("Tilted", Vector3.zero).With<GearSpinning>();
		tilted.transform.rotation = Quaternion.Euler(90, 0, 0);
		GameObject turned = Level.Make("Turned", Vector3.zero);
		turned.transform.rotation = Quaternion.Euler(0, 0, 90);
		GearMovement carried = Level.Make("Carried", Vector3.zero, turned.transform).With<GearMovement>();
		carried.gear = driver;
		GameObject colour = Level.Make("Painted", Vector3.zero);
		colour.With<GearChangeColour>();
		Level.Make("Tooth", Vector3.zero, colour.transform).With<Renderer>();
		Host.Run(0.3f);
		// The driver turns 54 degrees in 0.3 seconds, or 180 per second. The follower at ratio 2
		// in the opposite direction turns -108, which reads as 252.
		Assert.Equal(54, driver.transform.eulerAngles.y, 0.5f);
		Assert.Equal(252, follower.transform.eulerAngles.y, 0.5f);
		// Idle follows a gear whose button is never pressed, so it never turns.
		Assert.Equal(Quaternion.identity, idle.transform.rotation);
		Host.Run(0.7f);
		Assert.Equal(0.838f, mover.transform.position.y, 0.02f);
		// Carried sits under a parent rolled 90 degrees about z, yet rises the same 0.838 in world
		// y as the mover.
		Assert.Equal(0.838f, carried.transform.position.y, 0.02f);
		Assert.True(Vector3.Angle(tilted.transform.up, Vector3.forward) < 0.5f);
		Assert.Equal(new Color(1.0f, 0.87058824f, 0.0f, 1.0f), colour.transform.GetChild(0).renderer.material.color);
	}

	[Fact]
	public void ObjectInPlaceTakesOnlyItsOwnObject() {
		Level.Reset();
		GameObject slot = Level.Box("Slot", new Vector3(0, 0, 0), Vector3.one);
		ObjectInPlace place = slot.With<ObjectInPlace>();
		GameObject key = Level.Box("Key", new Vector3(5, 0, 0), Vector3.one), other = Level.Box("Other", new Vector3(0, 0.2f, 0), Vector3.one);
		key.With<Rigidbody>().useGravity = false;
		other.With<Rigidbody>().useGravity = false;
		place.trigger = key.collider;
		Door door = Level.Door(place, new Vector3(9, 0, 0));
		// The other box overlaps the slot from the start but is not the trigger collider, so the
		// door stays shut and the box keeps its rigidbody.
		Host.Run(0.2f);
		Assert.False(door.on);
		Assert.NotNull(other.rigidbody);
		other.transform.position = new Vector3(-5, 0, 0);
		key.transform.position = new Vector3(0.3f, 0.3f, 0);
		Host.Frame();
		// Once the key overlaps, the slot opens the door, snaps the key to its own position,
		// removes the key's rigidbody and disables its own collider.
		Assert.True(door.on);
		Assert.Equal(Vector3.zero, key.transform.position);
		Assert.Null(key.rigidbody);
		Assert.False(slot.collider.enabled);
	}

	[Fact]
	public void MultiOutputRemovesItselfWithoutAMultiTrigger() {
		Level.Reset();
		GameObject go = Level.Make("Lonely", Vector3.zero);
		go.With<MultiOutput>();
		Host.Frame();
		// With no MultiTrigger present, MultiOutput is gone after a single frame.
		Assert.Null(go.GetComponent<MultiOutput>());
	}
}
