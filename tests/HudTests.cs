/*
 * Checks that the HUD's heart bars, gold text and following camera track the hero's stats and
 * position, and that the same camera still renders the backdrop and gold text after Tunnel loads.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	[Fact]
	public void HeartsGoldAndCameraFollowTheHero()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.MaxHP = 30;
		stats.HP = -5;
		stats.gold = 42;
		Play.Frames();
		// Negative HP is drawn as an empty bar. With MaxHP 30 the background is 48 wide, so each
		// HP is 1.6 wide and 15 HP fills 24.
		Assert.Equal(0, Play.Find<exSprite>("HeartsForeground").width);
		Assert.Equal(48, Play.Find<exSprite>("HeartsBackground").width);
		stats.HP = 15;
		Play.Frames();
		Assert.Equal(24, Play.Find<exSprite>("HeartsForeground").width);
		Assert.Equal("42g", Play.Find<exSpriteFont>("Gold").text);

		Camera cam = Camera.main;
		Assert.Equal(9, cam.orthographicSize);
		Play.Hero.transform.position = new Vector3(83.3f, 9, 0);
		Play.Frames();
		float x = cam.transform.position.x;
		// After one frame the camera has moved only part of the way toward the hero at 83.3, and
		// it keeps closing in over the next 60 frames.
		Assert.InRange(x, 23.4f, 83.2f);
		Play.Frames(60);
		Assert.True(cam.transform.position.x > x);
		Assert.Equal(-10, cam.transform.position.z);

		Application.LoadLevel("Tunnel");
		Play.Frames();
		Assert.Equal(cam, Camera.main);
		Assert.Equal(cam, Play.Find<exSprite>("Backdrop").renderCamera);
		Assert.Equal(cam, Play.Find<exSpriteFont>("Gold").renderCamera);
	}
}
