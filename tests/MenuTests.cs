/*
 * Checks two menus. The ItemMenu button uses the selected item when tapped and raises buttons for
 * the other items when held. The InvGUI inventory pauses time, shows owned swords and armor, and
 * equips them into the hero's stats. Every press is either a Play.Tap or an Engine.Touch held for
 * some frames before Engine.Lift.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void HoldingTheItemButtonRaisesOptionsAndAPickSwapsTheItem()
	{
		Play.NewGame();
		GameObject button = GameObject.Find("ItemsMenu");
		ItemMenu menu = button.GetComponent<ItemMenu>();
		Play.Tap(button.transform);
		Play.Frames();
		// A tap uses the selected arrow, leaving 0 of them and the stash label "x0".
		Assert.Equal(0, Play.Stats.arrows);
		Assert.Equal("x0", menu.mainStash.text);

		Engine.Touch(Camera.main.WorldToScreenPoint(button.transform.position));
		// Held for 20 frames, the menu is still down. After 30 frames and a release it is up.
		Play.Frames(20);
		Assert.False(menu.isMenuUp());
		Play.Frames(10);
		Engine.Lift();
		Play.Frames();
		Assert.True(menu.isMenuUp());
		Assert.True(menu.bombBtn.GetComponent<exSprite>().enabled);
		// The raised buttons sit at fixed viewport positions and show their counts, such as x1 for
		// bombs.
		Assert.Equal(.79f, menu.bombBtn.GetComponent<exViewportPosition>().y, 2);
		Assert.Equal(.77f, menu.invBtn.GetComponent<exViewportPosition>().x, 2);
		Assert.Equal("x1", menu.bombBtn.GetComponentInChildren<exSpriteFont>().text);

		Play.Tap(menu.bombBtn.transform);
		Assert.False(menu.isMenuUp());
		Assert.False(menu.bombBtn.GetComponent<exSprite>().enabled);
		// Picking bombs closes the menu, puts the block_bomb sprite on the main button and shows
		// the bomb count. A tap afterwards uses the bomb.
		Assert.Equal("block_bomb", button.GetComponent<exSprite>().GetCurrentElement().name);
		Assert.Equal("x1", menu.mainStash.text);
		Play.Tap(button.transform);
		Play.Frames();
		Assert.Equal(0, Play.Stats.bombs);
		Assert.Equal("x0", menu.mainStash.text);

		// ForceTrueReturn raises the menu without a long press, and picking the arrow closes it
		// again.
		menu.ForceTrueReturn();
		Play.Frames();
		Assert.True(menu.isMenuUp());
		Play.Tap(menu.arrowBtn.transform);
		Assert.False(menu.isMenuUp());
	}

	[Fact]
	public void InventoryShowsOwnedGearAndEquipsIt()
	{
		Play.NewGame();
		CharacterStats stats = Play.Stats;
		stats.invSwords[4] = true;
		stats.invArmors[1] = true;
		Play.Key(KeyCode.F);
		InvGUI inv = Play.Find<InvGUI>("InvGUI");
		// Opening the inventory slows time to 0.001 and removes the ControlPad.
		Assert.Equal(.001f, Time.timeScale);
		Assert.Null(GameObject.Find("ControlPad"));
		Play.Frames(40);
		Transform swords = inv.swordDisplay.transform;
		// Owning sword index 4 shows only Sword5, so the display names count from 1.
		Assert.True(swords.FindChild("Sword5").gameObject.active);
		Assert.False(swords.FindChild("Sword4").gameObject.active);
		Assert.Equal(enControllerState.Menu, Play.Find<OuyaControllerSetup>("GUI").controllerState);

		Play.Tap(swords.FindChild("Sword5"));
		// Sword5 sets ATK to 10, the preview lists ATK, DEF and CHR on separate lines, and the
		// hero's Sword takes the same ATK.
		Assert.Equal((10, 0, 1), (stats.ATK, stats.DEF, stats.CHR));
		Assert.Equal("10\n0\n1", inv.statPreview.text);
		Assert.Equal(10, Play.Hero.transform.FindChild("Sword").GetComponent<Sword>().ATK);

		Play.Tap(inv.armorBtn.transform);
		Play.Frames();
		Assert.False(inv.armorDisplay.transform.FindChild("Armor0").gameObject.active);
		Play.Tap(inv.armorDisplay.transform.FindChild("Armor1"));
		// Armor1 brings DEF to 2. Later the default sword returns ATK to 1 and CHR to 0.
		Assert.Equal((10, 2, 1), (stats.ATK, stats.DEF, stats.CHR));

		Play.Tap(inv.swordBtn.transform);
		Play.Frames();
		Play.Tap(inv.defaultSwordBtn.transform);
		Assert.Equal((1, 2, 0), (stats.ATK, stats.DEF, stats.CHR));

		// Escape closes the inventory and brings back normal time, the ControlPad and the Game
		// controller state.
		Play.Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(inv.gameObject.active);
		Assert.True(GameObject.Find("ControlPad").active);
		Assert.Equal(enControllerState.Game, Play.Find<OuyaControllerSetup>("GUI").controllerState);
	}
}
