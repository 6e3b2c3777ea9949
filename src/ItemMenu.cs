/*
 * Runs a touch-held item button: holding it still for more than .35 seconds raises three item
 * options and an inventory option above it, and tapping one copies that option's sprite and label
 * onto the main button, then collapses the menu. Update polls CheckTouchHold while the menu is
 * down and polls the option buttons while it is up. menuUp is the shared flag that gates those
 * checks and keeps the slide coroutines running. Options are hidden by disabling their sprites and
 * labels, not their objects. The F key opens the inventory at any time.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(exSprite))]
public class ItemMenu : MonoBehaviour {
	private exSprite button;
	/// <summary>
	/// Seconds the current touch has been held on the button; it is reset to 0 when the touch ends.
	/// </summary>
	private float counter = 0;
	private bool menuUp = false;
	
	public GameObject arrowBtn;
	public GameObject fireballBtn;
	public GameObject bombBtn;
	public GameObject ladybugBtn;
	public GameObject invBtn;
	
	public exSpriteFont mainStash;
	public InvGUI invGUI;

	/// <summary>
	/// One-shot flag set by ForceTrueReturn; the next CheckTouchHold call returns true and clears
	/// it.
	/// </summary>
	private bool forceTrueReturn = false;

	public virtual void Start () {
		button = GetComponent<exSprite>();
		HideAllButtons();
	}

	public virtual void Update () {
		// Check if the player is holding the button long enough to pop up a menu.
		if(!menuUp && CheckTouchHold())
		{
			ShowAllButtons();
			// Each option slides to .15 viewport units above the origin per row, so rows 1 to 3
			// end at y .49, .64 and .79.
			StartCoroutine(ShowMenu(arrowBtn, 1));
			StartCoroutine(ShowMenu(fireballBtn, 2));
			StartCoroutine(ShowMenu(bombBtn, 3));
			// The inventory option shares row 3 but is shifted .15 left, so it ends at x .77, y
			// .79.
			StartCoroutine(ShowSubMenu(invBtn, 3));
		}
			
		// Check if the player has pressed an option from the item menu.
		bool selectedItem = false;
		// Because of the else-if chain, only the first pressed option is handled in a frame.
		if(menuUp)
		{
			if(arrowBtn.GetComponent<SpriteTouchButton>().CheckTouches())
			{
				ArrowBtnPress();
				selectedItem = true;
			}
			else if(fireballBtn.GetComponent<SpriteTouchButton>().CheckTouches())
			{
				FireballBtnPress();
				selectedItem = true;
			}
			else if(bombBtn.GetComponent<SpriteTouchButton>().CheckTouches())
			{
				BombBtnPress();
				selectedItem = true;
			}
			else if(invBtn.GetComponent<SpriteTouchButton>().CheckTouches()) {
				selectedItem = true;
				invGUI.Init();
			}
		}
		
		// Hide the item menu if the player selected an option
		if(menuUp)
		{
			// Snaps every option back to the origin and clears menuUp, which also ends the slide
			// coroutines.
			if(selectedItem)
			{
				HideMenu(arrowBtn, 1);
				HideMenu(fireballBtn, 2);
				HideMenu(bombBtn, 3);
				HideMenu(invBtn, 4);
				menuUp = false;
				HideAllButtons();
			}
		}
		
		// Open inventory menu after pressing F.
		if(Input.GetKeyDown(KeyCode.F))
		{
			invGUI.Init();
		}
	}
	
	public virtual void ArrowBtnPress () {
		// The main button takes the chosen option's atlas and sprite index, and mainStash takes
		// its label text.
		button.SetSprite(arrowBtn.GetComponent<exSprite>().atlas, arrowBtn.GetComponent<exSprite>().index, false);
		mainStash.text = arrowBtn.GetComponentInChildren<exSpriteFont>().text;
	}
	
	public virtual void FireballBtnPress () {
		button.SetSprite(fireballBtn.GetComponent<exSprite>().atlas, fireballBtn.GetComponent<exSprite>().index, false);
		mainStash.text = fireballBtn.GetComponentInChildren<exSpriteFont>().text;
	}
	
	public virtual void BombBtnPress () {
		button.SetSprite(bombBtn.GetComponent<exSprite>().atlas, bombBtn.GetComponent<exSprite>().index, false);
		mainStash.text = bombBtn.GetComponentInChildren<exSpriteFont>().text;
	}
	
	public virtual bool isMenuUp () {
		return menuUp;
	}
	
	/// <summary>
	/// Returns true once a touch on this object has stayed stationary for more than .35 seconds,
	/// and sets menuUp at that moment. The counter grows only in Stationary frames, so a touch that
	/// moves pauses the count without resetting it. Example: at 60 frames per second, the Began
	/// frame plus 21 still frames reach about .367 and open the menu.
	/// </summary>
	public virtual bool CheckTouchHold () {
	
		if(forceTrueReturn) {
			forceTrueReturn = false;
			menuUp = true;
			return true;
		}
	
		// Check for a touch callback on the button
		RaycastHit hit = new RaycastHit();
		bool touched = false;
       	foreach (Touch touch in Input.touches) {
	        bool hitBool = Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit);

	        if (hitBool && hit.collider.gameObject == this.gameObject) {
				touched = true;
				if(touch.phase == TouchPhase.Began) {
					Color touchedColor = button.color;
					touchedColor.a = 1;
					button.color = touchedColor;
					counter = Time.deltaTime;
				}
				
	            if(touch.phase == TouchPhase.Stationary) {
					counter+= Time.deltaTime;
					if(counter>.35f && counter!=0) {
						menuUp = true;
						return true;
					}
				}
	        	
	        	if(touch.phase == TouchPhase.Ended) {
	        		counter=0;
				}
				
	        }
	        
      	}
		
		// Whenever no touch is on the button, it drops back to .6 alpha.
		if(!touched) {
			Color idleColor = button.color;
			idleColor.a = .6f;
			button.color = idleColor;
		}
		return false;
	}
	
	public virtual IEnumerator ShowMenu (GameObject btn, int num) {
		exViewportPosition viewPortHelper = btn.GetComponent<exViewportPosition>();
		Vector2 origPos = new Vector2(.92f, .34f); // Magic Numbers = Point to origin of menu
		// distance is measured once, before the loop, so the loop keeps easing the option toward
		// its slot every frame until menuUp becomes false.
		float distance = Vector2.Distance(new Vector2(viewPortHelper.x, viewPortHelper.y), origPos + new Vector2(0,num*.15f)); // .15f = offset
		// Slide the menu option up from the origin point.
		while(menuUp&&distance>0) {
			// Each frame the position moves to the Slerp midpoint toward the target, and only y is
			// written, so the option stays in the origin column.
			Vector3 newPos = Vector3.Slerp(new Vector3(viewPortHelper.x, viewPortHelper.y, 0), origPos + new Vector2(0, num*.15f), .5f);
			viewPortHelper.y = newPos.y;
			yield return null;
		}
	}
	
	public virtual IEnumerator ShowSubMenu (GameObject btn, int num) {
		exViewportPosition viewPortHelper = btn.GetComponent<exViewportPosition>();
		Vector2 origPos = new Vector2(.92f, .34f);
		float distance = Vector2.Distance(new Vector2(viewPortHelper.x, viewPortHelper.y), origPos + new Vector2(-.15f,num*.15f));
		// Slide the menu option up and to the left.
		while(menuUp&&distance>0) {
			Vector3 newPos = Vector3.Slerp(new Vector3(viewPortHelper.x, viewPortHelper.y, 0), origPos + new Vector2(-.15f, num*.15f), .5f);
			viewPortHelper.y = newPos.y;
			viewPortHelper.x = newPos.x;
			yield return null;
		}
	}
	
	public virtual void HideMenu (GameObject btn, int num) {
		exViewportPosition viewPortHelper = btn.GetComponent<exViewportPosition>();
		// Return each item back to its original position.
		viewPortHelper.y = .34f;
		viewPortHelper.x = .92f;
	}
	
	public virtual void ShowAllButtons () {
		arrowBtn.GetComponent<exSprite>().enabled = true;
		arrowBtn.GetComponentInChildren<exSpriteFont>().enabled = true;
		fireballBtn.GetComponent<exSprite>().enabled = true;
		fireballBtn.GetComponentInChildren<exSpriteFont>().enabled = true;
		bombBtn.GetComponent<exSprite>().enabled = true;
		bombBtn.GetComponentInChildren<exSpriteFont>().enabled = true;
		// Only the inventory option's sprite is toggled, not a child label.
		invBtn.GetComponent<exSprite>().enabled = true;
	}
	
	public virtual void HideAllButtons () {
		arrowBtn.GetComponent<exSprite>().enabled = false;
		arrowBtn.GetComponentInChildren<exSpriteFont>().enabled = false;
		fireballBtn.GetComponent<exSprite>().enabled = false;
		fireballBtn.GetComponentInChildren<exSpriteFont>().enabled = false;
		bombBtn.GetComponent<exSprite>().enabled = false;
		bombBtn.GetComponentInChildren<exSpriteFont>().enabled = false;
		invBtn.GetComponent<exSprite>().enabled = false;
	}
	
	/// <summary>
	/// Lets other code open the menu on the next Update as if the button had been held.
	/// </summary>
	public virtual void ForceTrueReturn () {
		forceTrueReturn = true;
	}
}
