/*
 * Checks how the hero's CharacterStats change in five cases: when enemies, enemy parts and shots
 * touch it, when pickups are collected, when a key is spent on a locked door, when HP runs out,
 * and when a continue decides which enemies stay. Each test starts from Play.NewGame and builds
 * objects with the Level helpers. Contacts go through Level.Bump, which sends OnCollisionEnter to
 * its first object. Play.Seconds moves time forward by (s*60)+1 frames.
 */
using UnityEngine;
using Xunit;

public class DamageTests
{
	[Fact]
	public void EnemiesHurtByAttackAndBossAndTheHeroBlinks()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		// Both values are set so the HP checks start from a known 40, and the slime's ATK of 3 is
		// expected to bring it to 37.
		stats.MaxHP = stats.HP = 40;
		GameObject slime = Level.Enemy("Slime", 30, 9, 3);
		Level.Bump(Play.Hero, slime);
		Assert.Equal(37, stats.HP);
		// The second bump comes while the hero is still blinking from the first hit, so HP is
		// expected to stay at 37.
		Level.Bump(Play.Hero, slime);
		Assert.Equal(37, stats.HP);
		// 1.5 seconds is 91 frames, long enough for the blink to end before the next hit.
		Play.Seconds(1.5f);
		Assert.False(Play.Hero.animation.IsPlaying("anim_blink"));

		GameObject wizard = Level.Enemy("WizardPrefab", 30, 9, 1);
		GameObject part = wizard.transform.FindChild("Spawner").gameObject;
		// The child takes the Enemy tag so that bumping it counts as an enemy hit, and HP is
		// expected to fall from 37 to 32.
		part.tag = "Enemy";
		Level.Bump(Play.Hero, part);
		Assert.Equal(32, stats.HP);
		Play.Seconds(1.5f);

		GameObject shot = Level.Place(Level.Prefab("Shot", "Enemy"), 28, 9);
		// The shot carries an OriginReference to an eyeball enemy. With DEF raised to 5 the hit is
		// expected to cost only 2 HP, from 32 to 30.
		Level.Add<OriginReference>(shot).origin = Level.Enemy("EyeballPrefab", 40, 9);
		stats.DEF = 5;
		Level.Bump(Play.Hero, shot);
		Assert.Equal(30, stats.HP);
	}

	[Fact]
	public void PickupsAddTheirThingAndVanish()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		GameObject coin = Level.Coin();
		// A local factory places either the coin prefab built above or a new Item-tagged prefab at
		// (24, 9).
		GameObject Pickup(string name) => Level.Place(name == "Coin" ? coin : Level.Prefab(name, "Item"), 24, 9);
		GameObject c = Pickup("Coin");
		// Each pickup is given the "(Clone)" name an instantiated prefab would carry.
		c.name = "Coin(Clone)";
		c.GetComponent<Coin>().SetWorth(5);
		Level.Bump(Play.Hero, c);
		// A coin set to worth 5 is expected to add between 6 and 14 gold, a range rather than an
		// exact amount.
		Assert.InRange(stats.gold, 6, 14);
		Play.Frames();
		// Destroyed objects test as false through Unity's object bool conversion, so this checks
		// that the coin was removed after one frame.
		Assert.False(c);

		foreach (string name in new[] { "BlockArrow", "BlockFireball", "BlockBomb", "BlockLadybug", "Key" })
		{
			GameObject item = Pickup(name);
			item.name = name + "(Clone)";
			Level.Bump(Play.Hero, item);
		}
		// These are the counts expected after one pickup of each block and of the key.
		Assert.Equal((2, 2, 2, 2, 1), (stats.arrows, stats.fireballs, stats.bombs, stats.ladybugs, stats.keys));

		stats.HP = 3;
		GameObject small = Pickup("HeartSmall");
		small.name = "HeartSmall(Clone)";
		Level.Bump(Play.Hero, small);
		// From 3 HP a small heart is expected to bring HP to 10. A full heart then raises MaxHP to
		// 20 and fills HP up to it.
		Assert.Equal(10, stats.HP);
		GameObject heart = Pickup("Heart");
		heart.name = "Heart(Clone)";
		Level.Bump(Play.Hero, heart);
		Assert.Equal((20, 20), (stats.MaxHP, stats.HP));
	}

	[Fact]
	public void AKeyOpensALockedDoor()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.keys = 1;
		stats.keyObj = Level.Prefab("Key");
		GameObject locked = Level.LockedDoor(24, "Shop", new Vector2(3, 4), "TriggerDoorBeach");
		Play.Frames();
		Engine.Press(KeyCode.W);
		// OnTriggerStay is sent while W is held, as if the hero stood at the door and pressed up.
		Play.Hero.SendMessage("OnTriggerStay", locked.collider);
		Engine.Release(KeyCode.W);
		Assert.Equal(0, stats.keys);
		// Time is expected to be almost stopped while the key rises, and back to 1 once the door
		// has opened.
		Assert.True(Time.timeScale < .001f);
		GameObject key = GameObject.Find("Key(Clone)");
		Play.Seconds(1);
		// One second in, the key is expected to be above y 11.5, and to be gone 1.1 seconds later.
		Assert.True(key.transform.position.y > 11.5f);
		Play.Seconds(1.1f);
		Assert.False(key);
		Assert.Equal(1, Time.timeScale);
		Assert.False(locked);
		DoorOpen door = Play.Find<DoorOpen>("Door(Clone)");
		Assert.Equal(("Shop", new Vector2(3, 4)), (door.sceneName, door.coordinates));
		Assert.True(GameObject.Find("WorldState").GetComponent<WorldState>().doorBeach);

		// Touching the destroyed door's collider again must not take another key, so keys stay at
		// 0.
		Play.Hero.SendMessage("OnTriggerStay", locked.collider);
		Assert.Equal(0, stats.keys);
	}

	[Fact]
	public void DeathSendsTheHeroBackToTheInnPoorer()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.gold = 101;
		stats.lastInnPos = new Vector3(600, 9, 0);
		stats.lastInnScene = 6;
		// AddHP runs as a coroutine, so death plays out over frames. HP reads 0 after 1.9 seconds,
		// and the reload to Tunnel follows about 0.2 seconds later.
		stats.StartCoroutine(stats.AddHP(-10));
		Play.Seconds(1.9f);
		Assert.Equal(0, stats.HP);
		Play.Seconds(.2f);
		Play.Frames();
		Assert.Equal("Tunnel", Application.loadedLevelName);
		// The hero comes back with 10 HP and pays 15 of its 101 gold, leaving 86.
		Assert.Equal((10, 86), (stats.HP, stats.gold));
		Assert.Equal(new Vector3(600, 9, 0), Play.Hero.transform.position);
		// The camera is expected to have followed the hero to near the inn position at x 600.
		Assert.True(Camera.main.transform.position.x > 590);
	}

	[Fact]
	public void AfterAContinueNearbyEnemiesGoButBossesStay()
	{
		Play.NewGame();
		// Quitting saves the game, so the later LoadLevel(1) acts as a continue.
		Engine.Broadcast("OnApplicationQuit");
		var house = Engine.scenes[2];
		Engine.Reset();
		// Scene 2 is rebuilt with three extra enemies: a slime at x 26, a golem boss at x 20 and
		// another slime at x 60.
		Engine.scenes[2] = (house.name, () =>
		{
			house.build();
			Level.Enemy("Slime", 26, 9);
			Level.Enemy("StoneGolemPrefab", 20, 9, 1, new[] { Level.Prefab("Heart") });
			Level.Enemy("FarSlime", 60, 9);
		});
		Engine.LoadLevel(1);
		Play.Frames(3);
		// Only the slime at x 26 is expected to be removed, while the golem and the slime at x 60
		// remain.
		Assert.Null(GameObject.Find("Slime"));
		Assert.NotNull(GameObject.Find("StoneGolemPrefab"));
		Assert.NotNull(GameObject.Find("FarSlime"));
	}
}
