/*
 * Builds world objects in code with Level helpers: chests, trigger blocks, locked doors, water and
 * springs. Each test fires them with Swing, Bump or direct SendMessage calls and advances time
 * through Play. Chests, blocks and doors record one-time events as WorldState flags. A second
 * object placed with the same flag then starts already triggered. Water and springs are checked
 * for per-contact effects on the hero's mass and velocity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldObjectTests
{
	static WorldState World => Play.Find<WorldState>("WorldState");
	/// <summary>
	/// Spawned objects all share their prefab name plus "(Clone)", so counting by name across every
	/// GameObject tallies the spawned contents.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name);

	[Fact]
	public void ChestsOpenOnceAndSpillTheirContents()
	{
		Play.NewGame();
		GameObject prefab = Level.Chest();
		ChestOpen open = prefab.GetComponent<ChestOpen>();
		open.chestContents = new[] { Level.Coin(), Level.Prefab("BlockArrow", "Item") };
		// Two content prefabs with multiplier 2 should yield two of each, as checked after the
		// spill finishes.
		open.contentMultiplier = 2;
		open.chestTriggerName = "TriggerChestForest";
		GameObject chest = Level.Place(prefab, 30, 9);
		Play.Frames();
		Level.Swing(chest);
		Assert.Equal(ChestOpen.CHEST_OPEN, chest.GetComponent<exSprite>().index);
		Assert.True(World.chestForest);
		GameObject coin = GameObject.Find("Coin(Clone)");
		// The first coin appears 4 above the chest (9 to 13) at z -1 and is launched upward at 30.
		Assert.Equal(new Vector3(30, 13, -1), coin.transform.position);
		Assert.Equal(30, coin.rigidbody.velocity.y, 3);
		Play.Frames(2);
		// The chest shakes off its x for a moment and settles back within two seconds.
		Assert.NotEqual(30, chest.transform.position.x);
		Play.Seconds(2);
		Assert.Equal(30, chest.transform.position.x);
		Assert.Equal((2, 2), (Count("Coin(Clone)"), Count("BlockArrow(Clone)")));
		Assert.Equal(15, GameObject.Find("BlockArrow(Clone)").rigidbody.velocity.y, 3);

		// A second swing spills nothing, because the chest already counts as open.
		Level.Swing(chest);
		Play.Seconds(1);
		Assert.Equal((2, 2), (Count("Coin(Clone)"), Count("BlockArrow(Clone)")));
		// A new chest with the same trigger name starts open because World.chestForest is already
		// set.
		GameObject again = Level.Place(prefab, 40, 9);
		Play.Frames();
		Assert.Equal(ChestOpen.CHEST_OPEN, again.GetComponent<exSprite>().index);
	}

	[Fact]
	public void TriggerBlocksSlideTheirObjectOnce()
	{
		Play.NewGame();
		// The helper hides the bridge and gives it SlideDown, so it should only show up and slide
		// once the block fires.
		GameObject Block(string trigger, out GameObject bridge)
		{
			GameObject block = Level.Place(Level.Prefab("Block"), 30, 9);
			TriggerBlock t = Level.Add<TriggerBlock>(block);
			t.optionalWorldTrigger = trigger;
			t.triggeredObject = bridge = Level.Place(Level.Prefab("Bridge"), 40, 9);
			bridge.active = false;
			Level.Add<SlideDown>(bridge);
			return block;
		}
		GameObject first = Block("TriggerDesert1", out GameObject bridge1);
		Play.Frames();
		Level.Swing(first);
		Assert.True(bridge1.active);
		Assert.Equal(TriggerBlock.TRIGGER_ACTIVE, first.GetComponent<exSprite>().index);
		Assert.True(World.desert1Triggered);
		// Swinging again should not restart the slide. After 2.1 s the bridge has moved from y 9
		// down to 4.
		Level.Swing(first);
		Play.Seconds(2.1f);
		Assert.Equal(4, bridge1.transform.position.y, 3);

		// With desert1Triggered already set, the second bridge activates and slides with no swing
		// at all.
		Block("TriggerDesert1", out GameObject bridge2);
		Play.Seconds(2.1f);
		Assert.True(bridge2.active);
		Assert.Equal(4, bridge2.transform.position.y, 3);
	}

	[Fact]
	public void DoorsUnlockByFlagAndTakeTheHeroThrough()
	{
		Play.NewGame();
		World.TriggerDoorTower1();
		GameObject locked = Level.LockedDoor(30, "Inn", new Vector2(5, 9), "TriggerDoorTower1");
		Play.Frames(2);
		// The flag was set beforehand, so the locked door removes itself. A destroyed Unity object
		// compares false, and an open Door clone takes its place.
		Assert.False(locked);
		GameObject door = GameObject.Find("Door(Clone)");
		Assert.Equal(new Vector3(30, 9, 0), door.transform.position);

		// Contact alone does not use the door; W must be held during OnTriggerStay.
		door.SendMessage("OnTriggerStay", Play.Hero.collider);
		Assert.Equal("Opening_House", Application.loadedLevelName);
		Engine.Press(KeyCode.W);
		door.SendMessage("OnTriggerStay", Play.Hero.collider);
		Engine.Release(KeyCode.W);
		// Going through freezes input, records 2 as lastScene and moves the hero to the target
		// point. The new level loads on the next frame.
		Assert.False(Play.Inputs.canMove);
		Assert.Equal(2, Play.Stats.lastScene);
		Assert.Equal(new Vector3(5, 9, 0), Play.Hero.transform.position);
		Play.Frames();
		Assert.Equal("Inn", Application.loadedLevelName);
	}
}

public class WaterTests
{
	/// <summary>
	/// The water is placed at (23, 0) with a trigger collider and its splash and bubble prefabs
	/// set. One frame then runs the component's start-up.
	/// </summary>
	static Water Water(bool top)
	{
		GameObject g = Level.Place(Level.Prefab("Water"), 23, 0);
		g.GetComponent<BoxCollider>().isTrigger = true;
		Water w = Level.Add<Water>(g);
		w.isWaterTop = top;
		w.splash = Level.Prefab("Splash");
		w.bubble = Level.Prefab("Bubble");
		Play.Frames();
		return w;
	}

	[Fact]
	public void WaterSplashesLightensAndBubbles()
	{
		Play.NewGame();
		Water top = Water(true);
		Assert.Equal(-2, top.transform.position.z);
		top.SendMessage("OnTriggerEnter", Play.Hero.collider);
		// Entering top water lowers the hero's mass to .85 and spawns a splash that is gone within
		// .3 s; leaving restores mass 1.
		Assert.Equal(.85f, Play.Hero.rigidbody.mass);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
		Play.Seconds(.3f);
		Assert.Null(GameObject.Find("Splash(Clone)"));
		top.SendMessage("OnTriggerExit", Play.Hero.collider);
		Assert.Equal(1, Play.Hero.rigidbody.mass);

		Water under = Water(false);
		under.SendMessage("OnTriggerStay", Play.Hero.collider);
		GameObject bubble = GameObject.Find("Bubble(Clone)");
		under.SendMessage("OnTriggerStay", Play.Hero.collider);
		// Two quick OnTriggerStay calls still leave a single bubble, so spawns are spaced in time.
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "Bubble(Clone)");
		Play.Seconds(.5f);
		under.SendMessage("OnTriggerStay", Play.Hero.collider);
		under.SendMessage("OnTriggerExit", bubble.collider);
		Play.Frames();
		Assert.False(bubble);
		// After .5 s another bubble spawns, and the old one is destroyed when its collider leaves
		// the water.
		Assert.NotNull(GameObject.Find("Bubble(Clone)"));
	}

	[Fact]
	public void SpringsBounceTheHeroOncePerContact()
	{
		Play.NewGame();
		GameObject spring = Level.Place(Level.Prefab("Spring"), 23, 7);
		Level.Add<SpringUP>(spring);
		Play.Frames();
		Level.Bump(spring, Play.Hero);
		Play.Frames();
		Assert.Equal(35, Play.Hero.rigidbody.velocity.y, 3);
		Play.Hero.rigidbody.velocity = Vector3.zero;
		Level.Bump(spring, Play.Hero);
		Play.Frames();
		// A second bump without leaving the spring gives no bounce; OnCollisionExit re-arms it for
		// the next one.
		Assert.Equal(0, Play.Hero.rigidbody.velocity.y);
		spring.SendMessage("OnCollisionExit", new Collision(Play.Hero, Vector3.up));
		Level.Bump(spring, Play.Hero);
		Play.Frames();
		Assert.Equal(35, Play.Hero.rigidbody.velocity.y, 3);
	}
}
