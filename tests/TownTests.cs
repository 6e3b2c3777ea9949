/*
 * Sets up CharacterStats, enters the inn or shop scene, and drives its GUI with keys and taps.
 * Each test checks the price text, a failed purchase, and a paid purchase with its gold
 * arithmetic. It then leaves with Escape and checks the scene chosen by lastScene.
 */
using UnityEngine;
using Xunit;

public class TownTests
{
	static OuyaControllerSetup Controller => Play.Find<OuyaControllerSetup>("GUI");

	/// <summary>
	/// The two frames give the newly loaded scene's start-up code time to run before the test
	/// asserts anything.
	/// </summary>
	static void Enter(string scene)
	{
		Application.LoadLevel(scene);
		Play.Frames(2);
	}

	[Fact]
	public void InnHealsForItsPriceOrSaysWhyNot()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		GameObject hero = Play.Hero;
		stats.shopInnNum = 1;
		stats.CHR = 10;
		stats.MaxHP = 50;
		stats.HP = 50;
		stats.gold = 20;
		stats.lastScene = 6;
		Enter("Inn");
		InnGUI inn = Play.Find<InnGUI>("InnGUI");
		Assert.Equal("27g", inn.price.text);
		Assert.False(hero.active);
		Assert.Null(GameObject.Find("ControlPad"));
		Assert.Equal(enControllerState.Menu, Controller.controllerState);

		// At full HP the first Z only changes the hearts display and charges no gold.
		Play.Key(KeyCode.Z);
		Play.Frames(3);
		Assert.NotEqual(Color.white, Play.Find<exSprite>("HeartsForeground").color);
		stats.HP = 10;
		// With HP lowered and only 20 gold against a 27g price, the test expects the price to turn
		// red instead of a sale.
		Play.Key(KeyCode.Z);
		Assert.Equal(Color.red, inn.price.topColor);
		stats.gold = 60;
		// A click dismisses the prompt, so gold stays 60 even after it was raised.
		Play.Key(KeyCode.Mouse0);
		Assert.Equal(60, stats.gold);
		Play.Key(KeyCode.Z);
		Play.Key(KeyCode.Z);
		// Two Z presses complete the stay: 60 - 27 = 33 gold.
		Assert.Equal(33, stats.gold);
		Play.Seconds(1);
		Assert.InRange(stats.HP, 35, 45);
		Play.Seconds(1.2f);
		// HP climbs to MaxHP 50 during the fade to black, then the screen clears.
		Assert.Equal((50, Color.black), (stats.HP, inn.fadeToBlack.color));
		Play.Seconds(2.5f);
		Assert.Equal(Color.clear, inn.fadeToBlack.color);

		// Leaving shows the hero again; lastScene 6 leads to Tunnel, and the pad and Game state
		// return after a short delay.
		Play.Key(KeyCode.Escape);
		Assert.True(hero.active);
		Play.Frames();
		Assert.Equal("Tunnel", Application.loadedLevelName);
		Play.Seconds(.6f);
		Assert.True(GameObject.Find("ControlPad").active);
		Assert.Equal(enControllerState.Game, Controller.controllerState);
	}

	[Fact]
	public void ShopPreviewsThenSellsWhatGoldCovers()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.CHR = 10;
		stats.invArmors[1] = true;
		stats.gold = 50;
		stats.lastScene = 2;
		Enter("Shop");
		ShopGUI shop = Play.Find<ShopGUI>("ShopGUI");
		Assert.Equal(("45g", "90g", "36g", "Sold Out"), (shop.swordPrice1.text, shop.swordPrice2.text, shop.armorPrice1.text, shop.armorPrice2.text));
		// Owning invArmors[1] makes the second armor show Sold Out with its button collider
		// disabled.
		Assert.True(shop.armorBtn2.transform.FindChild("SoldOut").gameObject.active);
		Assert.False(shop.armorBtn2.collider.enabled);
		Assert.Equal("1\n0\n10", shop.statDisplay.text);

		Play.Key(KeyCode.X);
		Assert.Equal("4\n0\n10", shop.numDisplay.text);
		// The first X only previews the second sword's stats. The second X tries to buy it, but 50
		// gold is below 90, so nothing changes and the price turns red.
		Play.Key(KeyCode.X);
		Assert.Equal((50, false), (stats.gold, stats.invSwords[1]));
		Assert.Equal(Color.red, shop.swordPrice2.topColor);
		Play.Tap(shop.swordBtn1);
		Assert.Equal("2\n0\n10", shop.numDisplay.text);
		Play.Tap(shop.swordBtn1);
		// Tap once to preview and again to buy: 50 - 45 = 5 gold, and the first sword becomes Sold
		// Out.
		Assert.Equal((5, true), (stats.gold, stats.invSwords[0]));
		Assert.Equal("Sold Out", shop.swordPrice1.text);
		stats.gold = 100;
		Play.Key(KeyCode.Z);
		// The test expects Z here to leave gold at 100 even though it would cover a purchase.
		Assert.Equal(100, stats.gold);

		Play.Key(KeyCode.Escape);
		Play.Frames();
		Assert.Equal("Opening_House", Application.loadedLevelName);
		Assert.True(Play.Hero.active);
	}
}
