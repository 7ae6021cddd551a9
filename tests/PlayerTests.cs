/*
 * Checks the player rig: walking on either motor, jumping and landing, and turning with mouse and
 * camera. It also covers collecting arms and choosing them from the switch menu, leg and part
 * animations, footstep and jet sounds, the foot collider and resetVelocity. Walks is the shared
 * check that one second of forward input moves the player 4 to 7 units along z. It also checks
 * that the player stays level at y 1 and grounded, and later steps start from where it leaves the
 * player.
 */
using UnityEngine;
using Xunit;

/// <summary>Walking, jumping, the camera, and collecting and switching arms.</summary>
public class PlayerTests {
	static void Walks(Player player) {
		Input.SetAxis("Vertical", 1);
		Host.Run(1);
		Input.SetAxis("Vertical", 0);
		Host.Run(0.2f);
		Vector3 at = player.go.transform.position;
		Assert.InRange(at.z, 4, 7);
		Assert.Equal(0, at.x, 0.05f);
		Assert.Equal(1, at.y, 0.05f);
		Assert.True(player.input.grounded());
	}

	[Fact]
	public void WalksJumpsLandsAndTurnsWithTheCamera() {
		Player player = Player.Ready();
		Walks(player);

		Input.SetButton("Jump", true);
		Host.Run(0.2f);
		Input.SetButton("Jump", false);
		Assert.False(player.input.grounded());
		Assert.True(player.go.transform.position.y > 1.5f);
		Host.Run(1);
		Assert.True(player.input.grounded());
		Assert.Equal(1, player.go.transform.position.y, 0.05f);

		// Mouse X turns the body, and the camera's view, flattened onto the ground plane, stays
		// within a degree of the facing.
		Input.SetAxis("Mouse X", 1);
		Host.Run(0.3f);
		Input.SetAxis("Mouse X", 0);
		Host.Frame();
		Vector3 facing = player.go.transform.forward, view = player.camera.transform.forward;
		Assert.True(facing.x > 0.5f);
		Assert.True(Vector3.Angle(facing, new Vector3(view.x, 0, view.z)) < 1);

		// With the x axis inverted, the same input turns the other way until forward x is below
		// -0.5.
		Mouse.xAxisInverted = true;
		Input.SetAxis("Mouse X", 1);
		Host.Run(0.6f);
		Assert.True(player.go.transform.forward.x < -0.5f);
	}

	[Fact]
	public void WalksOnThePhysicsMotor() {
		Player player = Player.Ready(false);
		Assert.NotNull(player.go.GetComponent<PhysicsCharacterMotor>());
		Walks(player);
	}

	[Fact]
	public void WalksOnAMotorThePlayerAlreadyHolds() {
		Level.Reset();
		Player player = new Player();
		// The motor is added by hand before any frame runs, and walking must still work with it.
		player.go.With<PlatformCharacterMotor>();
		Screen.lockCursor = true;
		Host.Run(1.5f);
		Walks(player);
	}

	[Fact]
	public void CollectsAndSwitchesArms() {
		Player player = Player.Ready();
		for (int i = 0; i < Player.Arms.Length; i++) Assert.Equal(i == 0, player.Arm((PartManagment.ArmParts)i).active);

		player.parts.AddWeapon("2 - Grow");
		player.parts.AddWeapon("1 - Magnet");
		player.parts.AddWeapon("1 - Magnet");
		// Assert.Single with a value demands exactly one matching event, so the second Magnet
		// pickup logs nothing new.
		Assert.Single(Lumos.events, "Got Magnet Arm");

		Input.SetButton("Switch", true);
		Host.Frame();
		// Holding Switch pauses time, frees the cursor and shows the menu with the arms in the
		// order Broken, Grow, Magnet.
		Assert.True(Time.timeScale < 0.001f);
		Assert.False(Screen.lockCursor);
		Assert.True(GUI.Shows("Arms"));
		Assert.True(GUI.Shows("Broken|Grow|Magnet"));
		GUI.Click("Magnet");
		Host.Frame();
		Input.SetButton("Switch", false);
		Host.Frame();
		Assert.True(Screen.lockCursor);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GUI.Shows("Arms"));
		// The chosen arm does not appear at once: Broken stays up until the swap completes within
		// 0.6 seconds.
		Assert.True(player.Arm(PartManagment.ArmParts.Broken).active);
		Host.Run(0.6f);
		Assert.False(player.Arm(PartManagment.ArmParts.Broken).active);
		Assert.True(player.Arm(PartManagment.ArmParts.Magnet).active);

		// ResetArms swaps back to Broken on the same delay.
		player.parts.ResetArms();
		Host.Run(0.6f);
		Assert.True(player.Arm(PartManagment.ArmParts.Broken).active);
		Assert.False(player.Arm(PartManagment.ArmParts.Magnet).active);
	}

	[Fact]
	public void PartAnimationPlaysIdleRunAndJumpPose() {
		Player player = Player.Ready();
		Animation legs = player.legs.GetChild(0).animation;
		Assert.Equal("Idle", legs.Playing);
		Input.SetAxis("Vertical", 1);
		Host.Run(0.3f);
		Assert.Equal("Run", legs.Playing);
		Input.SetButton("Jump", true);
		Host.Run(0.1f);
		Assert.Equal("Jump", legs.Playing);

		// A switchable part without a jump pose still retracts at once.
		GameObject arm = Level.Make("Arm", Vector3.zero);
		// Only Idle and Retract clips exist; idle, run and attack all share the first one.
		Animation clips = arm.Clips(0.5f, "Idle", "Retract");
		PartAnimation part = arm.With<PartAnimation>();
		part.idleAnimation = part.runAnimation = part.attackAnimation = clips.clips[0];
		part.retractAnimation = clips.clips[1];
		part.switchable = true;
		Host.Frame();
		Assert.Equal("Retract", clips.Playing);
	}

	[Fact]
	public void LegSoundsPickTheStepByTheGroundsTag() {
		Player player = Player.Ready();
		AudioSource steps = player.legs.GetChild(0).audio;
		Input.SetAxis("Vertical", 1);
		// Each ground tag selects its own step clip: Stone to stone, Ground to dirt, Untagged to
		// metal; Played is cleared so each round sees only its own steps.
		foreach (var (tag, clip) in new[] { ("Stone", player.stone), ("Ground", player.dirt), ("Untagged", player.metal) }) {
			player.floor.tag = tag;
			steps.Played.Clear();
			Host.Run(0.6f);
			Assert.Equal(clip, steps.clip);
			Assert.Contains(clip, steps.Played);
		}
		// Running off the floor's edge, with nothing below the legs.
		player.go.transform.position = new Vector3(0, 1, 29);
		Host.Run(0.6f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void JumpParticlesFireJetsWithJumpSoundAndPlayLandSound() {
		Player player = Player.Ready();
		Transform jets = player.legs.GetChild(0).FindChild("Jets");
		Input.SetButton("Jump", true);
		Host.Frame();
		Input.SetButton("Jump", false);
		// On the jump frame the jets emit and the jump sound plays once; emission stops within
		// half a second, and the land sound follows by one second.
		Assert.True(jets.particleEmitter.emit);
		Assert.Equal(new[] { player.jump }, jets.audio.Played);
		Host.Run(0.5f);
		Assert.False(jets.particleEmitter.emit);
		Host.Run(0.5f);
		Assert.Equal(new[] { player.jump, player.land }, jets.audio.Played);
	}

	[Fact]
	public void FootIgnoresItsParentsCollider() {
		Level.Reset();
		GameObject body = Level.Make("Body", Vector3.zero);
		CharacterController controller = body.With<CharacterController>();
		Level.Box("Foot", new Vector3(0, -0.9f, 0), new Vector3(0.5f, 0.5f, 0.5f), body.transform).With<Foot>();
		Host.Frame();
		controller.Move(Vector3.zero);
		// The foot box overlaps the body's controller, yet a zero move reports no collision and
		// leaves the body in place.
		Assert.Equal(CollisionFlags.None, controller.collisionFlags);
		Assert.Equal(Vector3.zero, body.transform.position);
	}

	[Fact]
	public void ResetVelocityLeavesThePhysicsMotorAlone() {
		Player player = Player.Ready(false);
		Input.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Vector3 velocity = player.go.rigidbody.velocity;
		player.input.resetVelocity();
		// resetVelocity leaves a physics-driven rigidbody moving; the magnitude check makes sure
		// there was velocity to lose.
		Assert.Equal(velocity, player.go.rigidbody.velocity);
		Assert.True(velocity.magnitude > 1);
	}
}
