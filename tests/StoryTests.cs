/*
 * Follows two scripted scenes. In the Intro the wizard casts fire, the fires replace the blocks
 * and the wizard walks off, and then the Opening starts a new game even when a save exists. In the
 * Credits the kept world is cleared, a slider scrolls, the screen fades to black and the game
 * returns to the Title.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
	[Fact]
	public void IntroCastsFiresAndStartsAFreshGameEvenOverASave()
	{
		Play.Load(3);
		// A save is written after the load, and the intro is still expected to start a fresh game
		// with 10 HP.
		PlayerPrefs.SetInt("currentLevel", 4);
		GameObject wizard = GameObject.Find("Wizard");
		Play.Seconds(2.1f);
		Assert.True(wizard.GetComponent<exSpriteAnimation>().IsPlaying("anim_wizard_fire"));
		Assert.Equal(GameObject.Find("SceneManagement"), wizard.GetComponent<Behaviour_Wizard>().player);
		// Frames are stepped until the wizard turns, and by then every fire is lit and every block
		// to destroy is inactive.
		SceneManager scene = Play.Find<SceneManager>("SceneManagement");
		while (!wizard.GetComponent<exSprite>().isHFlipped) Play.Frames();
		Assert.All(scene.allFire, fire => Assert.True(fire.active));
		Assert.All(scene.allBlocksToDestroy, block => Assert.False(block.active));
		Play.Seconds(1);
		Assert.InRange(wizard.transform.position.x, .9f, 1.3f);
		Assert.True(wizard.GetComponent<exSpriteAnimation>().IsPlaying("anim_wizard_walk"));
		while (Application.loadedLevelName == "Intro") Play.Frames();
		Assert.Equal("Opening", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("NewGame"));
		Play.Frames();
		Assert.Null(GameObject.Find("NewGame"));
		Assert.Equal("Opening_House", Application.loadedLevelName);
		Assert.Equal(10, Play.Stats.HP);
	}

	[Fact]
	public void EndingClearsTheKeptWorldAndReturnsToTitle()
	{
		Play.NewGame();
		// A SoundSystem with DontDestroyOnLoadScript is added, which survives into Credits and is
		// expected to be gone once Title loads.
		Engine.Build(() => { new GameObject("SoundSystem").AddComponent<DontDestroyOnLoadScript>(); });
		Play.Frames();
		Application.LoadLevel("Credits");
		Play.Frames();
		Assert.Null(Play.Hero);
		Assert.Null(GameObject.Find("WorldState"));
		GameObject sound = GameObject.Find("SoundSystem");
		Assert.NotNull(sound);
		GameObject slider = GameObject.Find("Slider");
		Play.Seconds(31);
		// The slider is expected to go down by about 30 units every 31 seconds, reaching -30 and
		// then -60.
		Assert.Equal(-30, slider.transform.position.y, 0);
		Play.Seconds(31);
		Assert.Equal(-60, slider.transform.position.y, 3);
		exSprite fade = Play.Find<exSprite>("Fade");
		SlideTowardsTarget slide = slider.GetComponent<SlideTowardsTarget>();
		// The loop records whether the screen was fully black while the first fix block was off.
		// At the end the second fix block is on and the fade is clear.
		bool black = false;
		while (Application.loadedLevelName == "Credits")
		{
			black |= fade.color == Color.black && !slide.blocksToFix[0].active;
			Play.Frames();
		}
		Assert.True(black);
		Assert.True(slide.blocksToFix[1].active);
		Assert.Equal(Color.clear, fade.color);
		Assert.False(sound);
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
