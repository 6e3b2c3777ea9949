/*
 * Exercises enemy behaviour: sword hits that flash, knock back and kill an EnemyStats object,
 * collisions passed from a child to its parent, and contact damage from spikes. It also covers
 * boss deaths with their drops, and the motion and lifetime of Projectile and Projectile_Smalleye
 * objects. Drops builds a coin and four item prefabs to hand to an enemy's ItemSpawning. Named
 * collects every live GameObject with an exact name, which is how the clones made by spawning are
 * counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static GameObject[] Drops() => new[] { Level.Coin(), Level.Prefab("BlockArrow", "Item"), Level.Prefab("BlockFireball", "Item"), Level.Prefab("BlockBomb", "Item"), Level.Prefab("BlockLadybug", "Item") };
	static GameObject[] Named(string name) => Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == name).ToArray();

	[Fact]
	public void SwordHitsHurtKnockBackAndKillEnemies()
	{
		Play.NewGame();
		Play.Stats.EquipSword(0);
		GameObject enemy = Level.Enemy("Slime", 30, 9, 3, Drops());
		// MaxHP is lowered from the helper's 3 to 2, and two sword swings are then expected to
		// kill the slime.
		enemy.GetComponent<EnemyStats>().MaxHP = 2;
		Play.Frames();
		Level.Swing(enemy);
		Assert.True(enemy.animation.IsPlaying("anim_flash"));
		Play.Frames();
		// One frame after the hit, the knockback is expected to move the enemy both right and up.
		Assert.True(enemy.rigidbody.velocity.x > 0 && enemy.rigidbody.velocity.y > 0);
		Level.Swing(enemy);
		Assert.True(enemy.animation.IsPlaying("anim_blink"));
		// On the killing hit the collider is turned off and the enemy blinks, and it is removed
		// within 1.1 seconds (67 frames).
		Assert.False(enemy.collider.enabled);
		Play.Seconds(1.1f);
		Assert.False(enemy);
		GameObject coin = Named("Coin(Clone)").Single();
		// Exactly one coin is expected, worth 2, at (30, 10), one unit above the enemy's (30, 9).
		Assert.Equal(2, coin.GetComponent<Coin>().GetWorth());
		Assert.Equal(new Vector3(30, 10, 0), coin.transform.position);
	}

	[Fact]
	public void ChildrenPassCollisionsUpAndSpikesHurt()
	{
		Play.NewGame();
		GameObject parent = Level.Enemy("Slime", 30, 9);
		Level.Add<Coin>(parent);
		GameObject part = parent.transform.FindChild("Spawner").gameObject;
		Level.Add<SendCollisionUp>(part);
		// An upward velocity of 10 on the parent is expected to become 7.5 once the child's
		// collision with the hero is passed up.
		parent.rigidbody.velocity = new Vector3(0, 10, 0);
		Level.Bump(part, Play.Hero);
		Assert.Equal(7.5f, parent.rigidbody.velocity.y);

		GameObject spikes = Level.Place(Level.Prefab("Spikes"), 23, 8);
		Level.Add<DamageOnContact>(spikes);
		Play.Frames();
		// Two contacts in a row leave HP at 9, down from the 10 a new game starts with, so only
		// one of them is expected to count.
		spikes.SendMessage("OnTriggerStay", Play.Hero.collider);
		spikes.SendMessage("OnTriggerStay", Play.Hero.collider);
		Assert.Equal(9, Play.Stats.HP);
		// Spikes also kill the slime parent, which is gone after one frame.
		spikes.SendMessage("OnTriggerStay", parent.collider);
		Play.Frames();
		Assert.False(parent);
	}

	[Fact]
	public void BossesDropAHeartAChestOfCoinsAndADoor()
	{
		Play.NewGame();
		GameObject chest = Level.Chest();
		// The fifth drop gets a Projectile component, and fifteen of its clones are expected after
		// the two bosses die.
		GameObject[] drops = { Level.Prefab("Heart", "Item"), chest, Level.Coin(), Level.Door(), Level.Prefab("Shot") };
		Level.Add<Projectile>(drops[4]);
		GameObject golem = Level.Enemy("StoneGolemPrefab", 30, 9, 2, drops, "Shop");
		GameObject wizard = Level.Enemy("WizardPrefab", 50, 9, 2, drops, "Credits");
		Play.Frames();
		// Damage of 100 kills both bosses. The loop below then steps frames until the heart
		// appears, because the drops are not there at once.
		golem.GetComponent<EnemyStats>().AddHP(-100);
		wizard.GetComponent<EnemyStats>().AddHP(-100);
		while (GameObject.Find("Heart(Clone)") == null) Play.Frames();
		Assert.Equal(15, Named("Shot(Clone)").Length);
		Assert.Single(Named("Heart(Clone)"));
		GameObject box = Named("Chest(Clone)").Single();
		// The chest arrives hidden, with its collider and sprite both off, and its
		// contentMultiplier falls between 15 and 29.
		Assert.False(box.collider.enabled || box.GetComponent<exSprite>().enabled);
		Assert.InRange(box.GetComponent<ChestOpen>().contentMultiplier, 15, 29);
		DoorOpen[] doors = Named("Door(Clone)").Select(d => d.GetComponent<DoorOpen>()).ToArray();
		// Each boss leaves a door to its own next scene, and both doors lead to coordinates (56,
		// 24). Sorting the names in descending order puts Shop before Credits.
		Assert.Equal(new[] { "Shop", "Credits" }, doors.Select(d => d.sceneName).OrderByDescending(n => n));
		Assert.All(doors, d => Assert.Equal(new Vector2(56, 24), d.coordinates));
		Assert.True(Play.Find<WorldState>("WorldState").bossGolem && Play.Find<WorldState>("WorldState").bossWizard);
		Play.Seconds(1.5f);
		Assert.Empty(Named("Shot(Clone)"));
		// By 1.5 seconds later every shot is gone and 3 to 5 coins lie in the scene.
		Assert.InRange(Named("Coin(Clone)").Length, 3, 5);

		// A golem placed again after its flag is set is expected to be removed within two frames,
		// and a third door appears.
		Level.Enemy("StoneGolemPrefab", 30, 9, 2, drops, "Shop");
		Play.Frames(2);
		Assert.Null(GameObject.Find("StoneGolemPrefab"));
		Assert.Equal(3, Named("Door(Clone)").Length);
	}

	[Fact]
	public void ProjectilesFlyAndVanish()
	{
		Play.NewGame();
		GameObject shot = Level.Place(Level.Prefab("Shot"), 30, 9);
		Projectile p = Level.Add<Projectile>(shot);
		p.SetDirection(Vector3.right);
		Play.Frames(2);
		// A Projectile sent right moves at 6 along x and flips its sprite.
		Assert.Equal(new Vector3(6, 0, 0), shot.rigidbody.velocity);
		Assert.True(shot.GetComponent<exSprite>().isHFlipped);
		Play.Seconds(3);
		// It is gone by the end of three seconds, which is 181 frames.
		Assert.False(shot);
		shot = Level.Place(Level.Prefab("Shot"), 30, 9);
		Level.Add<Projectile>(shot);
		Play.Frames();
		// A shot that hits the hero is removed by the next frame.
		Level.Bump(shot, Play.Hero);
		Play.Frames();
		Assert.False(shot);

		GameObject eye = Level.Place(Level.Prefab("SmallEye"), 33, 9);
		Level.Add<AudioSource>(eye);
		Level.Add<Projectile_Smalleye>(eye);
		Play.Frames(2);
		// A small eye starts moving left at a speed of at most 4.
		Assert.True(eye.rigidbody.velocity.x < 0 && eye.rigidbody.velocity.magnitude <= 4);
		Level.Swing(eye);
		// A sword swing turns off the eye's collider and audio and sends it back to the right, and
		// it is gone a second later.
		Assert.False(eye.collider.enabled || eye.audio.enabled);
		Assert.True(eye.rigidbody.velocity.x > 0);
		Play.Seconds(1);
		Assert.False(eye);

		eye = Level.Place(Level.Prefab("SmallEye"), 33, 9);
		Level.Add<Projectile_Smalleye>(eye);
		// Left alone, an eye is removed by 20.1 seconds, which is 1207 frames.
		Play.Seconds(20.1f);
		Assert.False(eye);
	}
}
