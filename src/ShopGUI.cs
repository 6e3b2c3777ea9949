/*
 * Runs an equipment shop screen that offers two swords and two armors chosen by the player's shop
 * index. Start reads the player's CharacterStats, freezes player input and the on-screen controls,
 * and fills in discounted prices, icons and current stats. It also marks items the player already
 * owns as sold out. In Update, the first tap or key press on an item selects it and previews the
 * resulting stats, and a second press on the same item buys it if gold covers the discounted
 * price. Exiting restores player input and loads the scene stored in lastScene.
 */
using UnityEngine;
using System.Collections;

public class ShopGUI : MonoBehaviour {

	public exSpriteFont statDisplay;
	public exSpriteFont numDisplay;
	public exSpriteFont swordPrice1;
	public exSpriteFont swordPrice2;
	public exSpriteFont armorPrice1;
	public exSpriteFont armorPrice2;
	
	/// <summary>
	/// These are item objects read from the player's allSwords and allArmors lists;
	/// currentlySelected holds whichever of them was last pressed.
	/// </summary>
	private GameObject swordToDisplay1;
	private GameObject swordToDisplay2;
	private GameObject armorToDisplay1;
	private GameObject armorToDisplay2;
	
	private GameObject currentlySelected;
	
	public SpriteTouchButton swordBtn1;
	public SpriteTouchButton swordBtn2;
	public SpriteTouchButton armorBtn1;
	public SpriteTouchButton armorBtn2;
	public SpriteTouchButton exitBtn;
	
	public exSprite sword1Display;
	public exSprite sword2Display;
	public exSprite armor1Display;
	public exSprite armor2Display;
	
	/// <summary>
	/// Index of the first of the two items this shop shows in each list.
	/// </summary>
	public int shopNum;
	
	private CharacterStats playerStats;
	private GameObject controlGUI;
	
	public virtual void Start () {
		playerStats = (CharacterStats)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
		((CharacterInputs)playerStats.gameObject.GetComponent(typeof(CharacterInputs))).SetActiveRecursively(false);
		
		// Each shop owns two consecutive slots, so shopInnNum 1 shows items 2 and 3 of both lists.
		shopNum = playerStats.shopInnNum * 2;
		swordToDisplay1 = playerStats.allSwords[shopNum];
		swordToDisplay2 = playerStats.allSwords[shopNum+1];
		armorToDisplay1 = playerStats.allArmors[shopNum];
		armorToDisplay2 = playerStats.allArmors[shopNum+1];
		
		// The prices shown already include the charisma discount from GetAdjustedPrice.
		swordPrice1.text = GetAdjustedPrice(((Sword)swordToDisplay1.GetComponent(typeof(Sword))).price) + "g";
		swordPrice2.text = GetAdjustedPrice(((Sword)swordToDisplay2.GetComponent(typeof(Sword))).price) + "g";
		armorPrice1.text = GetAdjustedPrice(((Armor)armorToDisplay1.GetComponent(typeof(Armor))).price) + "g";
		armorPrice2.text = GetAdjustedPrice(((Armor)armorToDisplay2.GetComponent(typeof(Armor))).price) + "g";
		
		sword1Display.SetSprite(((exSprite)swordToDisplay1.GetComponent(typeof(exSprite))).atlas, ((exSprite)swordToDisplay1.GetComponent(typeof(exSprite))).index, false);
		sword2Display.SetSprite(((exSprite)swordToDisplay2.GetComponent(typeof(exSprite))).atlas, ((exSprite)swordToDisplay2.GetComponent(typeof(exSprite))).index, false);
		armor1Display.SetSprite(((exSprite)armorToDisplay1.GetComponent(typeof(exSprite))).atlas, ((exSprite)armorToDisplay1.GetComponent(typeof(exSprite))).index, false);
		// Armor displays also copy the item's tint color, which the sword displays do not.
		armor1Display.color = ((exSprite)armorToDisplay1.GetComponent(typeof(exSprite))).color; 
		armor2Display.SetSprite(((exSprite)armorToDisplay2.GetComponent(typeof(exSprite))).atlas, ((exSprite)armorToDisplay2.GetComponent(typeof(exSprite))).index, false);
		armor2Display.color = ((exSprite)armorToDisplay2.GetComponent(typeof(exSprite))).color; 
		
		// The display holds three lines, ATK, DEF and CHR; numDisplay starts equal to it and later
		// shows the preview.
		statDisplay.text = playerStats.ATK + "\n" + playerStats.DEF + "\n" + playerStats.CHR;
		numDisplay.text = statDisplay.text;
		// This must run after the prices are written, since it overwrites owned items' price text
		// with Sold Out.
		CheckSoldOut();
		
		// Disables the on-screen controls and puts the controller setup on the control pad's
		// parent into its menu state.
		controlGUI = GameObject.Find("ControlPad");
		((ControlManager)controlGUI.GetComponent(typeof(ControlManager))).SetControlsActive(false);
		((OuyaControllerSetup)controlGUI.transform.parent.gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
	}
	
	public virtual void Update () {
		// Equipped items are read every frame, so previews compare against what is worn now.
		Sword currentSword = playerStats.equippedSword;
		Armor currentArmor = playerStats.equippedArmor;
		int tempATK;
		int tempCHR;
		// If the selected item is pressed again, it is bought when gold is at least the discounted
		// price; otherwise its price flashes red. Pressing any other item selects it and shows a
		// preview.
		if(swordBtn1.CheckTouches() || (Input.GetKeyDown(KeyCode.Z) && swordBtn1.collider.enabled))
			if(currentlySelected==swordToDisplay1)
				if(playerStats.gold>=GetAdjustedPrice(((Sword)currentlySelected.GetComponent(typeof(Sword))).price))
					BuySword(shopNum);
				else
					StartCoroutine(HighlightText(swordPrice1));
			else {
				SetButtons(swordBtn1);
				currentlySelected = swordToDisplay1;
				// The preview swaps the equipped sword's bonus for the new one: ATK 10 with an
				// equipped sword of ATK 3 and a shown sword of ATK 5 previews 12.
				tempATK = playerStats.ATK + ((Sword)swordToDisplay1.GetComponent(typeof(Sword))).ATK - currentSword.ATK;
				tempCHR = playerStats.CHR + ((Sword)swordToDisplay1.GetComponent(typeof(Sword))).CHR - currentSword.CHR;
				numDisplay.text = tempATK + "\n" + playerStats.DEF + "\n" + tempCHR;
			}
		if(swordBtn2.CheckTouches() || (Input.GetKeyDown(KeyCode.X) && swordBtn2.collider.enabled))
			if(currentlySelected==swordToDisplay2)
				if(playerStats.gold>=GetAdjustedPrice(((Sword)currentlySelected.GetComponent(typeof(Sword))).price))
					BuySword(shopNum + 1);
				else
					StartCoroutine(HighlightText(swordPrice2));
			else {
				SetButtons(swordBtn2);
				currentlySelected = swordToDisplay2;
				tempATK = playerStats.ATK + ((Sword)swordToDisplay2.GetComponent(typeof(Sword))).ATK - currentSword.ATK;
				tempCHR = playerStats.CHR + ((Sword)swordToDisplay2.GetComponent(typeof(Sword))).CHR - currentSword.CHR;
				numDisplay.text = tempATK + "\n" + playerStats.DEF + "\n" + tempCHR;
			}
		if(armorBtn1.CheckTouches() || (Input.GetKeyDown(KeyCode.C) && armorBtn1.collider.enabled))
			if(currentlySelected==armorToDisplay1)
				if(playerStats.gold>=GetAdjustedPrice(((Armor)currentlySelected.GetComponent(typeof(Armor))).price))
					BuyArmor(shopNum);
				else
					StartCoroutine(HighlightText(armorPrice1));
			else {
				SetButtons(armorBtn1);
				currentlySelected = armorToDisplay1;
				// Armor previews change DEF and CHR and keep ATK unchanged.
				int tempDEF = playerStats.DEF + ((Armor)armorToDisplay1.GetComponent(typeof(Armor))).DEF - currentArmor.DEF;
				tempCHR = playerStats.CHR + ((Armor)armorToDisplay1.GetComponent(typeof(Armor))).CHR - currentArmor.CHR;
				numDisplay.text = playerStats.ATK + "\n" + tempDEF + "\n" + tempCHR;
			}
		if(armorBtn2.CheckTouches() || (Input.GetKeyDown(KeyCode.V) && armorBtn2.collider.enabled))
			if(currentlySelected==armorToDisplay2)
				if(playerStats.gold>=GetAdjustedPrice(((Armor)currentlySelected.GetComponent(typeof(Armor))).price))
					BuyArmor(shopNum + 1);
				else
					StartCoroutine(HighlightText(armorPrice2));
			else {
				SetButtons(armorBtn2);
				currentlySelected = armorToDisplay2;
				int tempDEF = playerStats.DEF + ((Armor)armorToDisplay2.GetComponent(typeof(Armor))).DEF - currentArmor.DEF;
				tempCHR = playerStats.CHR + ((Armor)armorToDisplay2.GetComponent(typeof(Armor))).CHR - currentArmor.CHR;
				numDisplay.text = playerStats.ATK + "\n" + tempDEF + "\n" + tempCHR;
			}
		// Turns player input back on and shows the Loading sprite before loading the previous
		// scene.
		if(exitBtn.CheckTouches() || Input.GetKeyDown(KeyCode.Escape))
		{
			((CharacterInputs)playerStats.gameObject.GetComponent(typeof(CharacterInputs))).SetActiveRecursively(true);
			((exSprite)GameObject.Find("Loading").GetComponent(typeof(exSprite))).enabled = true;
			Application.LoadLevel(playerStats.lastScene);
		}
			
	}
	
	/// <summary>
	/// Dims every item button to .4 alpha, then gives the pressed one full alpha, inverted press
	/// alpha and tap-only behaviour, so the current selection stands out.
	/// </summary>
	public virtual void SetButtons (SpriteTouchButton pressedBtn) {
		swordBtn1.defaultAlpha = .4f;
		swordBtn1.pressedAlpha = 1f;
		swordBtn1.isTapOnlyButton = false;
		
		swordBtn2.defaultAlpha = .4f;
		swordBtn2.pressedAlpha = 1f;
		swordBtn2.isTapOnlyButton = false;
		
		armorBtn1.defaultAlpha = .4f;
		armorBtn1.pressedAlpha = 1f;
		armorBtn1.isTapOnlyButton = false;
		
		armorBtn2.defaultAlpha = .4f;
		armorBtn2.pressedAlpha = 1f;
		armorBtn2.isTapOnlyButton = false;
		
		pressedBtn.defaultAlpha = 1f;
		pressedBtn.pressedAlpha = .4f;
		pressedBtn.isTapOnlyButton = true;
	}
	
	/// <summary>
	/// Charges the discounted price of currentlySelected and records ownership at slot num; the
	/// item is not equipped here. Update checks gold before calling this.
	/// </summary>
	public virtual void BuySword (int num) {
		playerStats.gold -= GetAdjustedPrice(((Sword)currentlySelected.GetComponent(typeof(Sword))).price);
		playerStats.invSwords[num] = true;
		CheckSoldOut();
	}
	
	public virtual void BuyArmor (int num) {
		playerStats.gold -= GetAdjustedPrice(((Armor)currentlySelected.GetComponent(typeof(Armor))).price);
		playerStats.invArmors[num] = true;
		CheckSoldOut();
	}
	
	/// <summary>
	/// Each owned slot shows its SoldOut child, disables the button's collider and replaces the
	/// price text. Nothing here reverses these changes, so they stay for the life of the screen.
	/// </summary>
	public virtual void CheckSoldOut () {
		if(playerStats.invSwords[shopNum]) {
			swordBtn1.transform.FindChild("SoldOut").active = true;
			swordBtn1.collider.enabled = false;
			swordPrice1.text = "Sold Out";
		}
			
		if(playerStats.invSwords[shopNum+1]) {
			swordBtn2.transform.FindChild("SoldOut").active = true;
			swordBtn2.collider.enabled = false;
			swordPrice2.text = "Sold Out";
		}
			
		if(playerStats.invArmors[shopNum]) {
			armorBtn1.transform.FindChild("SoldOut").active = true;
			armorBtn1.collider.enabled = false;
			armorPrice1.text = "Sold Out";
		}
			
		if(playerStats.invArmors[shopNum+1]) {
			armorBtn2.transform.FindChild("SoldOut").active = true;
			armorBtn2.collider.enabled = false;
			armorPrice2.text = "Sold Out";
		}
	}
	
	/// <summary>
	/// Turns the text red and holds it for one second, then fades the outline to black and the face
	/// to white in .1 steps every .2 seconds, which takes about two more seconds.
	/// </summary>
	public virtual IEnumerator HighlightText (exSpriteFont text) {
		text.outlineColor = Color.red;
		text.topColor = Color.red;
		yield return new WaitForSeconds(1);
		for(float i=0; i<=1f; i+=.1f) {
			text.outlineColor = Color.Lerp(Color.red, Color.black, i);
			text.topColor = Color.Lerp(Color.red, Color.white, i);
			yield return new WaitForSeconds(.2f);
		}
		text.outlineColor = Color.black;
		text.topColor = Color.white;
	}
	
	/// <summary>
	/// Charisma works as a percentage discount: price 200 with CHR 15 costs 170. RoundToInt rounds
	/// halves to even, so price 25 at CHR 10 gives 22.5, which becomes 22. CHR 100 makes every item
	/// cost 0.
	/// </summary>
	public virtual int GetAdjustedPrice (int price) {
		return Mathf.RoundToInt(price*(1-playerStats.CHR/100.0f));
	}
}
