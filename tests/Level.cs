// Level objects a play scene would hold, made with the example's scene helpers.
using UnityEngine;

static class Level
{
	public static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject g = null;
		Engine.Build(() =>
		{
			g = Scenes.Make(name);
			g.tag = tag;
			Scenes.Sprite(g, Scenes.chests);
			Scenes.Box(g, 1, 1);
			g.AddComponent<Rigidbody>();
			Scenes.Clips<Animation>(g, "anim_blink", 0, "anim_flash", .2f);
			Engine.Prefab(g);
		});
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component
	{
		T c = null;
		Engine.Build(() => c = g.AddComponent<T>());
		return c;
	}

	/// <summary>A copy of a prefab placed in the scene, as the level would hold it.</summary>
	public static GameObject Place(GameObject prefab, float x, float y)
	{
		GameObject g = null;
		Engine.Build(() => g = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity));
		g.name = prefab.name;
		return g;
	}

	public static GameObject Enemy(string name, float x, float y, int atk = 1, GameObject[] drops = null, string next = "")
	{
		GameObject e = Prefab(name, "Enemy");
		EnemyStats stats = Add<EnemyStats>(e);
		stats.ATK = atk;
		stats.MaxHP = 3;
		GameObject spawner = Prefab("Spawner");
		spawner.transform.parent = e.transform;
		Add<AudioSource>(spawner);
		ItemSpawning spawning = Add<ItemSpawning>(spawner);
		spawning.items = drops ?? new[] { Coin() };
		spawning.bossNextScene = next;
		return Place(e, x, y);
	}

	public static GameObject Coin()
	{
		GameObject coin = Prefab("Coin", "Item");
		Add<Coin>(coin);
		return coin;
	}

	public static GameObject Chest()
	{
		GameObject chest = Prefab("Chest");
		chest.GetComponent<BoxCollider>().isTrigger = true;
		Add<ChestOpen>(chest);
		return chest;
	}

	public static GameObject Door()
	{
		GameObject door = Prefab("Door");
		Add<DoorOpen>(door);
		return door;
	}

	/// <summary>A locked door at (x, 9) that opens to an open door leading to the scene at the coordinates.</summary>
	public static GameObject LockedDoor(float x, string scene, Vector2 coordinates, string trigger)
	{
		GameObject locked = Place(Prefab("LockedDoor"), x, 9);
		UnlockDoor unlock = Add<UnlockDoor>(locked);
		unlock.doorNormal = Door();
		unlock.sceneName = scene;
		unlock.coordinates = coordinates;
		unlock.doorTriggerName = trigger;
		return locked;
	}

	/// <summary>The hero's sword swinging into a trigger.</summary>
	public static void Swing(GameObject target)
	{
		Transform sword = Play.Hero.transform.FindChild("Sword");
		sword.tag = "Sword";
		target.SendMessage("OnTriggerEnter", sword.collider);
	}

	public static void Bump(GameObject a, GameObject b) => a.SendMessage("OnCollisionEnter", new Collision(b, Vector3.up));
}
