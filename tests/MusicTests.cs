/*
 * Checks which music clip, volume and play count the SoundSystem's audio has after each level
 * load, and which objects survive a load.
 */
using UnityEngine;
using Xunit;

public class MusicTests
{
	[Fact]
	public void TheTrackFollowsTheLevel()
	{
		Play.Load(0);
		Play.Frames();
		AudioSource audio = GameObject.Find("SoundSystem").audio;
		void Check(string level, string clip, float volume, int plays)
		{
			Application.LoadLevel(level);
			Play.Frames(2);
			Assert.Equal((clip, volume, plays), (audio.clip.name, audio.volume, audio.plays));
		}
		Assert.Equal(("music4", 1f), (audio.clip.name, audio.volume));
		Check("Intro", "music4", 1, 1);
		Check("Opening_House", "music1", .75f, 2);
		Check("Tunnel", "music5", 1, 3);
		// Loading Tunnel a second time keeps the play count at 3, so the same track is not started
		// again.
		Check("Tunnel", "music5", 1, 3);
		Check("Inn", "music6", 1, 4);
		Check("Credits", "music3", 1, 5);
		// Scene 7 is renamed Boss_Golem with its build unchanged, so the boss track and its 0.75
		// volume can be checked.
		Engine.scenes[7] = ("Boss_Golem", Engine.scenes[7].build);
		Check("Boss_Golem", "music2", .75f, 6);
	}

	[Fact]
	public void KeptObjectsSurviveLoadsAndItemsFreeze()
	{
		Play.NewGame();
		GameObject item = Level.Place(Level.Prefab("Relic"), 30, 9);
		Level.Add<ItemPersist>(item);
		GameObject loose = Level.Place(Level.Prefab("Loose"), 31, 9);
		Play.Find<exSprite>("Loading").enabled = true;
		Play.Frames();
		Application.LoadLevel("Tunnel");
		Play.Frames();
		// The load keeps WorldState, GUI, OuyaGameObject and the ItemPersist object but not the
		// plain object. The kept item becomes kinematic without gravity, and the Loading sprite is
		// turned off.
		Assert.True(item && GameObject.Find("WorldState") && GameObject.Find("GUI") && GameObject.Find("OuyaGameObject"));
		Assert.False(loose);
		Assert.True(item.rigidbody.isKinematic);
		Assert.False(item.rigidbody.useGravity);
		Assert.False(Play.Find<exSprite>("Loading").enabled);
	}
}
