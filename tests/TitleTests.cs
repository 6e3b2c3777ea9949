/*
 * Drives the title scene through key presses and button taps to check three things: a new game
 * opens Intro, a saved level lets Load continue, and the sound toggle's off choice outlives an
 * engine reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void NewGameLoadsIntroAndContinueNeedsASave()
	{
		Play.Load(0);
		Play.Key(KeyCode.X);
		Assert.Equal("Title", Application.loadedLevelName);
		Play.Tap(Play.Find<SpriteTouchButton>("NewBtn"));
		Assert.Equal("Intro", Application.loadedLevelName);

		// Saving currentLevel 2 gives Load a save to continue from, and the test expects it to
		// open Opening.
		PlayerPrefs.SetInt("currentLevel", 2);
		Play.Key(KeyCode.Escape);
		Application.LoadLevel("Title");
		Play.Frames(2);
		Play.Tap(Play.Find<SpriteTouchButton>("LoadBtn"));
		Assert.Equal("Opening", Application.loadedLevelName);
	}

	[Fact]
	public void SoundTogglesAndTheChoiceIsKept()
	{
		Play.Load(0);
		Play.Frames();
		GameObject sound = GameObject.Find("SoundSystem");
		Assert.Equal(1, sound.audio.plays);
		Assert.Equal("music4", sound.audio.clip.name);
		Play.Key(KeyCode.S);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(sound.active);
		Assert.Equal(new Color(.2f, .2f, .2f), Play.Find<exSprite>("SoundBtn").color);
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn", 1));

		Play.Key(KeyCode.S);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(sound.active);
		Assert.Equal(2, sound.audio.plays);
		// A third press turns sound off again, so the reset below checks that the off choice is
		// restored from PlayerPrefs.
		Play.Key(KeyCode.S);

		Engine.Reset();
		Engine.LoadLevel(0);
		Play.Frames(2);
		Assert.Equal(0, AudioListener.volume);
		Assert.Null(GameObject.Find("SoundSystem"));
	}
}
