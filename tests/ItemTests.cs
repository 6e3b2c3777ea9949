/*
 * Checks the four thrown items fired by C, V, B and N and the stat counts they use up, and the
 * ladybug's walk along floors and walls. Spawned finds the "(Clone)" object made by each throw.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
	static GameObject Spawned(string name) => GameObject.Find(name + "(Clone)");

	[Fact]
	public void ItemsAreUsedWhileTheyLast()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		Play.Key(KeyCode.C);
		GameObject arrow = Spawned("Arrow");
		// After one throw no arrows remain, and a second C leaves the count at 0.
		Assert.Equal(0, stats.arrows);
		Play.Frames();
		Assert.True(arrow.rigidbody.velocity.x > 0);
		Play.Key(KeyCode.C);
		Play.Frames();
		Assert.Equal(0, stats.arrows);
		Play.Seconds(1);
		Assert.False(arrow);

		Play.Key(KeyCode.V);
		GameObject fireball = Spawned("Fireball");
		Play.Frames();
		Assert.True(fireball.rigidbody.velocity.y > 0);
		Play.Seconds(1);
		// The fireball rises at first and plays its explosion after one second, then is gone half
		// a second later. The bomb, thrown left after the hero turns left, explodes after 1.5
		// seconds.
		Assert.True(fireball.GetComponent<exSpriteAnimation>().IsPlaying("anim_explosion"));
		Play.Seconds(.5f);
		Assert.False(fireball);

		Play.Key(KeyCode.LeftArrow);
		Play.Key(KeyCode.B);
		GameObject bomb = Spawned("Bomb");
		Play.Frames();
		Assert.True(bomb.rigidbody.velocity.x < 0);
		Play.Seconds(1.5f);
		Assert.True(bomb.GetComponent<exSpriteAnimation>().IsPlaying("anim_explosion"));
		Play.Seconds(.5f);
		Assert.False(bomb);
		Assert.Equal((0, 0, 0), (stats.arrows, stats.fireballs, stats.bombs));
	}

	[Fact]
	public void LadybugWalksTurnsAtEdgesAndWallsAndExplodes()
	{
		Play.NewGame();
		Play.Key(KeyCode.N);
		GameObject bug = Spawned("Ladybug");
		float x = bug.transform.position.x;
		Play.Frames(10);
		Assert.True(bug.transform.position.x > x);
		// A wall just ahead of the ladybug is expected to turn it up the wall to 90 degrees. Moved
		// to (200, 7.5), it is expected to turn to 270 degrees.
		Engine.Build(() => Scenes.Box(Scenes.Make("Wall", null, bug.transform.position.x + 1.15f, 8), 2, 4, 10));
		Play.Frames();
		Assert.Equal(90, bug.transform.eulerAngles.z, 1);
		bug.transform.rotation = Quaternion.identity;
		bug.transform.position = new Vector3(200, 7.5f, 0);
		Play.Frames(2);
		Assert.Equal(270, bug.transform.eulerAngles.z, 1);
		// After 30 seconds it is expected to explode on its own.
		Play.Seconds(30);
		Assert.True(bug.GetComponent<exSpriteAnimation>().IsPlaying("anim_explosion"));
	}
}
