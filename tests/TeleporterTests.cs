/*
 * Checks what a Teleporter does to other objects and to the hero, that the Tunnel needs the full
 * game as reported by the OuyaSDK store, and that an empty scene name only logs an error. The
 * local Teleporter helper places one at (30, 9), sets its scene and coordinates, and steps a frame
 * before any bump.
 */
using UnityEngine;
using Xunit;

public class TeleporterTests
{
	/// <summary>A store that says the full game was bought: tests only.</summary>
	class PaidStore : OuyaSDK.IStore { public bool IsPurchased(string product) => true; }

	static Teleporter Teleporter(string scene, Vector3 coordinates)
	{
		GameObject g = Level.Place(Level.Prefab("Teleporter"), 30, 9);
		Teleporter t = Level.Add<Teleporter>(g);
		t.sceneName = scene;
		t.coordinates = coordinates;
		Play.Frames();
		return t;
	}

	[Fact]
	public void TeleportersMoveTheHeroAndLoadTheirScene()
	{
		Play.NewGame();
		Camera.main.far = 50;
		Teleporter t = Teleporter("Shop", new Vector3(100, 20, 0));
		GameObject rock = Level.Place(Level.Prefab("Rock"), 30, 9);
		Level.Bump(t.gameObject, rock);
		Play.Frames();
		// Any other object that touches the teleporter is removed after a frame.
		Assert.False(rock);

		Play.Hero.rigidbody.velocity = Vector3.one;
		Level.Bump(t.gameObject, Play.Hero);
		Assert.Equal(new Vector3(100, 20, 0), Play.Hero.transform.position);
		// The camera jumps to the same point as the hero, z included, the hero's velocity is
		// zeroed, and lastScene records 2.
		Assert.Equal(new Vector3(100, 20, 0), Camera.main.transform.position);
		Assert.Equal(Vector3.zero, Play.Hero.rigidbody.velocity);
		Assert.Equal(2, Play.Stats.lastScene);
		Play.Frames();
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void TheTunnelNeedsTheFullGame()
	{
		Play.NewGame();
		Teleporter t = Teleporter("Tunnel", Vector3.zero);
		Level.Bump(t.gameObject, Play.Hero);
		// Without a purchase the hero can still move, no Loading sprite shows and the scene does
		// not change.
		Assert.True(Play.Inputs.canMove);
		Assert.False(Play.Find<exSprite>("Loading").enabled);
		Play.Frames();
		Assert.Equal("Opening_House", Application.loadedLevelName);

		OuyaSDK.IStore unpaid = OuyaSDK.store;
		// PaidStore replaces the store only for this bump and is put back in finally, so later
		// tests see the unpaid store.
		OuyaSDK.store = new PaidStore();
		try { Level.Bump(t.gameObject, Play.Hero); }
		finally { OuyaSDK.store = unpaid; }
		Play.Frames();
		Assert.Equal("Tunnel", Application.loadedLevelName);
	}

	[Fact]
	public void ATeleporterWithNowhereToGoOnlyComplains()
	{
		Play.NewGame();
		Vector3 start = Play.Hero.transform.position;
		Teleporter t = Teleporter("", Vector3.zero);
		Level.Bump(t.gameObject, Play.Hero);
		Play.Frames();
		// With no scene and zero coordinates, the teleporter logs this error and leaves the hero
		// and the scene as they were.
		Assert.Contains("No coordinates or scene given for TELEPORT!", Engine.errors);
		Assert.Equal(start, Play.Hero.transform.position);
		Assert.Equal("Opening_House", Application.loadedLevelName);
	}
}
