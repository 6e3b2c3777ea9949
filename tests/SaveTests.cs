/*
 * Checks that quitting writes the hero's stats, inventory, equipment, position and WorldState
 * flags to PlayerPrefs, and that continuing from the title restores them. It also checks that
 * nothing is written from the title or without a hero, and how WorldState answers IsTriggered by
 * trigger names.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void QuitSavesAndContinueRestoresEverything()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.gold = 55;
		stats.MaxHP = 30;
		stats.HP = 17;
		stats.keys = 2;
		stats.arrows = 4;
		stats.invSwords[3] = true;
		stats.invArmors[2] = true;
		stats.EquipSword(3);
		stats.EquipArmor(2);
		stats.shopInnNum = 1;
		stats.lastInnPos = new Vector3(5, 6, 0);
		GameObject.Find("WorldState").SendMessage("TriggerChestForest");
		Play.Hero.transform.position = new Vector3(40, 9, 0);
		Engine.Broadcast("OnApplicationQuit");
		// Quitting in Opening_House records currentLevel 2.
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));

		Engine.Reset();
		Engine.LoadLevel(0);
		Play.Frames();
		// From scene 0, pressing X continues the save into Opening_House. justLoaded is true on
		// arrival and clears two frames later.
		Play.Key(KeyCode.X);
		Play.Frames();
		Assert.Equal("Opening_House", Application.loadedLevelName);
		stats = Play.Stats;
		Assert.True(stats.justLoaded);
		Play.Frames(2);
		Assert.False(stats.justLoaded);
		Assert.Equal((55, 30, 17, 2, 4), (stats.gold, stats.MaxHP, stats.HP, stats.keys, stats.arrows));
		Assert.True(stats.invSwords[3] && stats.invArmors[2] && !stats.invSwords[2]);
		Assert.Equal((3, 2, 1), (stats.equippedSwordNum, stats.equippedArmorNum, stats.shopInnNum));
		// Sword 3 and armor 2 give ATK 8, DEF 3 and CHR 1, and the hero's Sword takes the same
		// ATK.
		Assert.Equal((8, 3, 1), (stats.ATK, stats.DEF, stats.CHR));
		Assert.Equal(8, Play.Hero.transform.FindChild("Sword").GetComponent<Sword>().ATK);
		Assert.Equal(new Vector3(5, 6, 0), stats.lastInnPos);
		Assert.Equal(new Vector3(40, 9, 0), Play.Hero.transform.position);
		Assert.True(GameObject.Find("WorldState").GetComponent<WorldState>().chestForest);
	}

	[Fact]
	public void NothingIsSavedOnTheTitleOrWithoutAHero()
	{
		Play.Load(0);
		Engine.Build(() => new GameObject("WorldState").AddComponent<WorldState>());
		Play.Frames();
		// None of these pause, focus, load or quit events, on the title or on scene 2, is expected
		// to write currentLevel.
		Engine.Broadcast("OnApplicationPause");
		Engine.Broadcast("OnApplicationFocus");
		Application.LoadLevel(2);
		Play.Frames();
		Engine.Build(() => new GameObject("WorldState").AddComponent<WorldState>());
		Play.Frames();
		Engine.Broadcast("OnApplicationQuit");
		Assert.False(PlayerPrefs.HasKey("currentLevel"));
	}

	[Fact]
	public void WorldFlagsAnswerByTheirTriggerNames()
	{
		Play.NewGame();
		GameObject world = GameObject.Find("WorldState");
		WorldState state = world.GetComponent<WorldState>();
		world.SendMessage("TriggerDesert2");
		// Boss flags are set by messages named after the boss prefabs. IsTriggered returns false
		// for an unknown name or null, and UndoWizard clears the wizard flag.
		world.SendMessage("EyeballPrefab");
		world.SendMessage("WizardPrefab");
		Assert.True(state.IsTriggered("TriggerDesert2"));
		Assert.True(state.IsTriggered("EyeballPrefab"));
		Assert.False(state.IsTriggered("TriggerDesert1"));
		Assert.False(state.IsTriggered("Nothing"));
		Assert.False(state.IsTriggered(null));
		state.UndoWizard();
		Assert.False(state.IsTriggered("WizardPrefab"));
	}
}
