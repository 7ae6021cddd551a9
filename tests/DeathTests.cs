/*
 * Drives a player and loose bodies into a trigger plane below the level and checks what dying
 * does. The player is lifted far out of the level, and free ragdoll pieces fly off. Three seconds
 * later the player is back at its respawn point with the camera behind it, and the pieces are then
 * cleared. A body with ObjectReset returns to its start at rest, while any other body is
 * destroyed. Plane builds the trigger both tests fall into.
 */
using UnityEngine;
using Xunit;

/// <summary>Death and respawn.</summary>
public class DeathTests {
	/// <summary>
	/// A trigger box 20 units down at the given x, so anything placed above it at that x falls into
	/// it.
	/// </summary>
	static DeathPlane Plane(float x) {
		GameObject plane = Level.Box("Death Plane", new Vector3(x, -20, 0), new Vector3(20, 1, 20));
		plane.collider.isTrigger = true;
		return plane.With<DeathPlane>();
	}

	[Fact]
	public void PlayerBreaksIntoPiecesThenRespawnsWithCameraLocked() {
		Level.Reset();
		Player player = new Player(true, new Vector3(100, 1, 0));
		Plane(100);
		player.go.GetComponent<PlayerStatus>().SetRespawn(new Vector3(2, 0, 3), Quaternion.Euler(0, 90, 0));
		Screen.lockCursor = true;
		int frames = 0;
		while (player.go.transform.position.y < 500 && frames++ < 500) Host.Frame();
		Host.Frame();

		Assert.True(player.go.transform.position.y > 900);
		int ragdoll = LayerMask.NameToLayer("Ragdoll");
		MeshFilter[] pieces = System.Array.FindAll(Object.FindObjectsOfType<MeshFilter>(), m => m.gameObject.layer == ragdoll);
		Assert.NotEmpty(pieces);
		foreach (MeshFilter piece in pieces) {
			Assert.Null(piece.transform.parent);
			Assert.NotNull(piece.GetComponent<SphereCollider>());
			Assert.NotNull(piece.rigidbody);
		}
		float died = Time.time;
		Host.Run(0.1f);
		Assert.Contains(pieces, piece => piece && piece.rigidbody.velocity.magnitude > 5);

		while (player.go.transform.position.y > 500 && frames++ < 500) Host.Frame();
		// About three seconds, to one decimal place, pass between the pieces appearing and the
		// player coming back, at the respawn point raised 1.5 in y and facing the 90-degree yaw
		// given above.
		Assert.Equal(3, Time.time - died, 1);
		Assert.Equal(new Vector3(2, 1.5f, 3), player.go.transform.position);
		Vector3 view = player.camera.transform.forward;
		Assert.Equal(1, view.x, 2);
		Assert.Equal(player.go.transform.position - view * 5, player.camera.transform.position);
		Host.Run(2.5f);
		foreach (MeshFilter piece in pieces) Assert.False(piece);
	}

	[Fact]
	public void CrateWithObjectResetGoesBackStillAndOtherThingsAreDestroyed() {
		Level.Reset();
		new Player();
		Plane(0);
		GameObject crate = Level.Box("Crate", new Vector3(0, -19, 0), Vector3.one);
		crate.With<Rigidbody>();
		crate.With<ObjectReset>();
		GameObject junk = Level.Box("Junk", new Vector3(5, -19, 0), Vector3.one);
		junk.With<Rigidbody>();
		float last = -19;
		for (int i = 0; i < 50; i++) {
			Host.Frame();
			// A rise in y after falling means the crate was put back, so the loop stops there.
			if (crate.transform.position.y > last) break;
			last = crate.transform.position.y;
		}
		Assert.Equal(new Vector3(0, -19, 0), crate.transform.position);
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);
		Host.Frame();
		Assert.False(junk);
	}
}
