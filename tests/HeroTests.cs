/*
 * Checks the hero's controls: walking, turning, jumping and sword attacks from the keyboard, and
 * how walls, the canMove flag and being in the air stop movement. It also covers how
 * DontGoThroughThings stops a move through a wall, the joystick dead zone for the controller axis
 * and the on-screen stick, and knockback from enemies. Input comes from Play.Key, which holds a
 * key for some frames and then releases it, or from Engine.Touch and OuyaInputManager.SetAxis.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
	[Fact]
	public void WalksTurnsJumpsAndAttacks()
	{
		Play.NewGame();
		Rigidbody body = Play.Hero.rigidbody;
		Play.Key(KeyCode.RightArrow, 5);
		Assert.True(body.velocity.x > 0);
		body.velocity = Vector3.zero;
		Play.Key(KeyCode.LeftArrow, 5);
		Assert.True(body.velocity.x < 0);
		// Facing left flips both the hero's sprite and the sprite of its child Sword.
		Assert.True(Play.Hero.GetComponent<exSprite>().isHFlipped);
		Assert.True(Play.Hero.transform.FindChild("Sword").GetComponent<exSprite>().isHFlipped);

		body.velocity = Vector3.zero;
		Play.Key(KeyCode.X);
		Play.Frames();
		// One frame after X the upward velocity is expected to be 30, to one decimal place.
		Assert.Equal(30, body.velocity.y, 1);

		Play.Key(KeyCode.Z);
		Transform sword = Play.Hero.transform.FindChild("Sword");
		Assert.Equal("Sword", sword.tag);
		Assert.True(sword.GetComponent<exSpriteAnimation>().IsPlaying("anim_sword_attack"));
		Assert.True(Play.Hero.GetComponent<exSpriteAnimation>().IsPlaying("anim_character_attack"));
		// By 0.35 seconds after the first Z the sword animation is over, even though Z was pressed
		// again at 0.2 seconds.
		Play.Seconds(.2f);
		Play.Key(KeyCode.Z);
		Play.Seconds(.15f);
		Assert.False(sword.GetComponent<exSpriteAnimation>().IsPlaying("anim_sword_attack"));
		Play.Key(KeyCode.Z);
		body.velocity = Vector3.zero;
		Play.Key(KeyCode.RightArrow);
		Play.Frames();
		// Right pressed straight after an attack is expected to give only a small speed, between
		// 0.1 and 0.6.
		Assert.InRange(body.velocity.x, .1f, .6f);
	}

	[Fact]
	public void WallsAirAndStoppedHeroHoldItBack()
	{
		Play.NewGame();
		Rigidbody body = Play.Hero.rigidbody;
		// A wall at x 24.5 is expected to keep the hero's x velocity at 0 through three frames of
		// walking right.
		Engine.Build(() => Scenes.Box(Scenes.Make("Wall", null, 24.5f, 9), 1, 4, 10));
		Play.Key(KeyCode.RightArrow, 3);
		Assert.Equal(0, body.velocity.x);
		// With canMove off, left input is expected to give no motion either.
		Play.Inputs.canMove = false;
		Play.Key(KeyCode.LeftArrow, 3);
		Assert.Equal(0, body.velocity.x);
		Play.Inputs.canMove = true;
		// Placed at y 30 the hero is in the air, so X is expected to give no jump.
		Play.Hero.transform.position = new Vector3(0, 30, 0);
		Play.Frames();
		Play.Key(KeyCode.X, 2);
		Assert.Equal(0, body.velocity.y);
	}

	[Fact]
	public void AJumpAcrossAWallStopsAtItUnlessItWasATeleport()
	{
		Play.NewGame();
		Engine.Build(() => Scenes.Box(Scenes.Make("Wall", null, 30, 9), 1, 4, 10));
		Play.Hero.transform.position = new Vector3(40, 9, 0);
		Play.Hero.rigidbody.velocity = Vector3.right;
		Play.Frames();
		// After one frame the hero moved to x 40 ends at x 29, one unit short of the wall at 30,
		// with its velocity zeroed.
		Assert.Equal(new Vector3(29, 9, 0), Play.Hero.transform.position);
		Assert.Equal(Vector3.zero, Play.Hero.rigidbody.velocity);
		Play.Hero.transform.position = new Vector3(40, 9, 0);
		// After ResetPosition the move to x 40 counts as a teleport, so the hero stays there.
		Play.Hero.GetComponent<DontGoThroughThings>().ResetPosition();
		Play.Frames();
		Assert.Equal(new Vector3(40, 9, 0), Play.Hero.transform.position);
	}

	[Fact]
	public void JoystickPushesOnlyPastAQuarter()
	{
		Play.NewGame();
		// An axis value of 0.2 lies inside the quarter dead zone and gives no motion, while -0.5
		// is past it and moves the hero left.
		OuyaInputManager.SetAxis("LX", .2f);
		Play.Frames(3);
		Assert.Equal(0, Play.Hero.rigidbody.velocity.x);
		OuyaInputManager.SetAxis("LX", -.5f);
		Play.Frames(3);
		Assert.True(Play.Hero.rigidbody.velocity.x < 0);
		OuyaInputManager.SetAxis("LX", 0);
		Play.Hero.rigidbody.velocity = Vector3.zero;
		EasyMobileJoystick stick = Play.Find<EasyMobileJoystick>("Joystick");
		// A touch offset (0.8, -0.5) from the stick's centre, converted to screen coordinates, is
		// read back as the stick position and moves the hero right.
		Engine.Touch(Camera.main.WorldToScreenPoint(stick.transform.position + new Vector3(.8f, -.5f, 0)));
		Play.Frames(3);
		Assert.Equal(new Vector2(.8f, -.5f), stick.position);
		Assert.True(Play.Hero.rigidbody.velocity.x > 0);
	}

	[Fact]
	public void EnemiesKnockTheHeroBackUnlessItBlinks()
	{
		Play.NewGame();
		GameObject enemy = Level.Enemy("Slime", 30, 9);
		Level.Bump(Play.Hero, enemy);
		// A bump gives an upward knockback of 22, and a second bump while the hero blinks is
		// expected to leave it at 22.
		Assert.Equal(22, Play.Hero.rigidbody.velocity.y, 1);
		Level.Bump(Play.Hero, enemy);
		Assert.Equal(22, Play.Hero.rigidbody.velocity.y, 1);
	}
}
