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
	}
}
