/*
 * Checks components that react to contact: a bridge that drops its pieces when the player enters,
 * a touch box that turns on its parent's gravity, a floor that strips a rigidbody, and a button
 * held down by a crate. Rig.Walker supplies the player, and Host steps the physics.
 */
using UnityEngine;
using Xunit;

/// <summary>The falling bridge and the touch physics.</summary>
public class TouchPhysicsTests {
	[Fact]
	public void BridgeFallsPieceByPieceWhenPlayerEnters() {
		Level.Reset();
		Level.Box("Ground", new Vector3(0, -10.5f, 0), new Vector3(50, 1, 50));
		GameObject bridge = Level.Box("Bridge", new Vector3(0, 0, 0), new Vector3(10, 4, 2));
		bridge.collider.isTrigger = true;
		BridgeFall fall = bridge.With<BridgeFall>();
		fall.body = new AudioClip("body");
		GameObject[] pieces = new GameObject[4];
		for (int i = 0; i < pieces.Length; i++) pieces[i] = Level.Box("Piece", new Vector3(i * 2 - 3, -1.25f, 0), new Vector3(0.2f, 0.05f, 0.5f), bridge.transform);
		GameObject player = Rig.Walker(new Vector3(0, 5, 0));
		Host.Frame();
		player.transform.position = new Vector3(0, 1, 0);
		Host.Run(0.75f);
		// Within 0.75 s every piece has a rigidbody of mass 1000 and a sound using the body clip,
		// and it has started to fall.
		foreach (GameObject piece in pieces) {
			Assert.Equal(1000, piece.rigidbody.mass);
			Assert.Equal("body", piece.GetComponent<RigidBodySound>().audio.clip.name);
			Assert.True(piece.transform.position.y < -1.25f);
		}
		// 0.3 s later the bridge has removed both its BridgeFall and its collider.
		Host.Run(0.3f);
		Assert.Null(bridge.GetComponent<BridgeFall>());
		Assert.Null(bridge.GetComponent<Collider>());

		// After two more seconds, each piece is resting just above the ground top at -10 and
		// playing its sound.
		Host.Run(2);
		foreach (GameObject piece in pieces) {
			Assert.True(piece.audio.isPlaying);
			Assert.Equal(-9.9f, piece.transform.position.y, 0.01f);
		}
	}

	[Fact]
	public void GravityOnTouchTurnsOnParentGravityOnce() {
		Level.Reset();
		GameObject block = Level.Box("Block", new Vector3(0, 5, 0), Vector3.one);
		block.With<Rigidbody>().useGravity = false;
		GameObject touch = Level.Box("Touch", new Vector3(0, 3.5f, 0), new Vector3(1, 2, 1), block.transform);
		touch.With<GravityOnTouch>();
		GameObject player = Rig.Walker(new Vector3(5, 3.5f, 0));
		// A player five units away leaves gravity off. Moving the player into the touch box turns
		// gravity on the next frame, and the touch object is gone a frame later.
		Host.Run(0.5f);
		Assert.False(block.rigidbody.useGravity);
		player.transform.position = new Vector3(0, 3, 0);
		Host.Frame();
		Assert.True(block.rigidbody.useGravity);
		Host.Frame();
		Assert.False(touch);
	}

	[Fact]
	public void RemoveRigidbodyTakesTheFirstBodyOnly() {
		Level.Reset();
		GameObject remover = Level.Box("Remover", new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
		remover.With<RemoveRigidbody>();
		GameObject first = Level.Box("First", new Vector3(-2, 1, 0), Vector3.one);
		first.With<Rigidbody>();
		GameObject second = Level.Box("Second", new Vector3(2, 3, 0), Vector3.one);
		second.With<Rigidbody>();
		// The lower first box lands first and loses its rigidbody. The second keeps its rigidbody
		// and rests at 0.5, half its height above the floor top at 0.
		Host.Run(2);
		Assert.Null(first.rigidbody);
		Assert.NotNull(second.rigidbody);
		Assert.Equal(0.5f, second.transform.position.y, 2);
	}

	[Fact]
	public void ButtonPushRisesAndIsHeldDownByACrate() {
		Level.Reset();
		GameObject button = Level.Box("Button Push", new Vector3(0, 0, 0), new Vector3(1, 0.2f, 1));
		button.With<ButtonPush>();
		Host.Run(0.5f);
		Assert.Equal(0.25f, button.transform.position.y, 0.02f);

		GameObject crate = Level.Box("Crate", new Vector3(0, 0.86f, 0), Vector3.one);
		crate.With<Rigidbody>();
		float lowest = 1, highest = 0;
		// Over 50 frames, the crate must push the button below 0.2, and the button must never pass
		// 0.27.
		for (int i = 0; i < 50; i++) {
			Host.Frame();
			lowest = Mathf.Min(lowest, button.transform.position.y);
			highest = Mathf.Max(highest, button.transform.position.y);
		}
		Assert.True(lowest < 0.2f);
		Assert.True(highest < 0.27f);
	}
}
