/*
 * Drives a player character that persists across scenes. Each frame, Update reads keyboard and
 * on-screen touch controls, picks walk and attack animations, flips the sprites when the direction
 * changes, probes the ground and walls with raycasts, and spends CharacterStats item counts to
 * spawn projectiles. Update hands its results to FixedUpdate through totalHorMovement and
 * jumpActivate, and FixedUpdate turns them into rigidbody forces. The canMove flag gates all of
 * Update, and level loading, purchase failure and SetActiveRecursively switch that flag and the
 * sprites' visibility.
 */
using System.Collections;
using UnityEngine;

public class CharacterInputs : MonoBehaviour {
	
	//PHYSICS
	[HideInInspector]
	public static float GRAVITY = -9.8f;
	[HideInInspector]
	public static int MOVEMENT_SPEED = 14;
	[HideInInspector]
	public static float JUMP_FORCE = 30f;
	[HideInInspector]
	public static float AIR_MODIFIER = 0.4f;
	
	/// <summary>
	/// Multiplies the contact normal to give the knockback impulse in OnCollisionEnter.
	/// </summary>
	[HideInInspector]
	public static int HITBACK_FORCE = 22;
	
	//AUDIO
	public AudioClip clipAttack;
	public AudioClip clipJump;
	public AudioClip clipShootArrow;
	public AudioClip clipShootBomb;
	public AudioClip clipShootFireball;
	
	private AudioSource audioAttack;
	private AudioSource audioJump;
	private AudioSource audioShootArrow;
	private AudioSource audioShootBomb;
	private AudioSource audioShootFireball;
	
	
	/// <summary>
	/// When false, Update zeroes totalHorMovement, so FixedUpdate applies no horizontal push. It
	/// becomes true again after a level load delay or a purchase failure.
	/// </summary>
	public bool canMove = true;
	/// <summary>
	/// Set by SetActiveRecursively(true) and consumed once in OnLevelWasLoaded to re-enable the
	/// sprites.
	/// </summary>
	public bool prepareActivation;
	
	/// <summary>
	/// Update indexes 0 to 3 as the arrow, fireball, bomb and ladybug prefabs, so the array needs
	/// at least four entries.
	/// </summary>
	public GameObject[] items;
	private bool grounded;
	
	//MOVEMENT
	private Vector3 lockedHorMovement = Vector3.zero;
	/// <summary>
	/// Holds the last facing direction as a unit vector, which starts pointing right to match
	/// isFacingRight. A turn is detected when a new normalized step differs from it.
	/// </summary>
	private Vector3 lastHorMovement = Vector3.right;
	private bool isFacingRight = true;
	private bool blockHorMovement;
		
	//ANIMATING
	private exSpriteAnimation charAnim;
	
	//INPUT
	private ControlManager controlPad;
	
	public EasyMobileJoystick d_Pad;
	public TouchButton buttonA;
	public TouchButton buttonB;
	public SpriteTouchButton itemMenu;
	
	
	
	//TOTAL MOVEMENT
	private Vector3 totalHorMovement = Vector3.zero;
	
	//JUMP
	private bool jumpActivate;

	/// <summary>
	/// Each call adds one more AudioSource component to this object.
	/// </summary>
	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol) 
	{
        AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }
	
	/// <summary>
	/// Awake runs before Start and Update, so every source exists by the time Update plays one.
	/// </summary>
	public void Awake(){
		audioAttack = AddAudio (clipAttack,false,false,1.0f);
        audioJump = AddAudio (clipJump,false,false,1.0f);
        audioShootArrow = AddAudio (clipShootArrow,false,false,1.0f);
        audioShootBomb = AddAudio (clipShootBomb,false,false,1.0f);
        audioShootFireball = AddAudio (clipShootFireball,false,false,1.0f);
	}
	
	public void Start(){
		DontDestroyOnLoad(gameObject);
		
		charAnim = (exSpriteAnimation)GetComponent("exSpriteAnimation");
	
		// Needs an object named "ControlPad" carrying a ControlManager. Otherwise Find or
		// GetComponent yields null and the chained call throws.
		controlPad = GameObject.Find("ControlPad").GetComponent<ControlManager>();
	}
	
	/// <summary>
	/// Unity runs this as a coroutine after each scene load. The half-second wait keeps canMove
	/// false until it ends, and only scenes other than "Inn" and "Shop" switch on game controls and
	/// hide the pointer child.
	/// </summary>
	public IEnumerator OnLevelWasLoaded(){
		//SHOW
		if(prepareActivation){
			GetComponent<exSprite>().enabled = true;
			
			foreach(Transform t in transform){
				if(t.gameObject.GetComponent<exSprite>()){
					t.gameObject.GetComponent<exSprite>().enabled = true;	
				}
			}
			
			prepareActivation = false;
		}
		
		//SHOW LATE
		GameObject.Find("Backdrop").GetComponent<exSprite>().color = Color.white;
		
		yield return new WaitForSeconds(.5f);
		canMove = true;
		
		if(Application.loadedLevelName != "Inn" && Application.loadedLevelName != "Shop"){
			controlPad.SetControlsActive(true);
			controlPad.transform.parent.gameObject.GetComponent<OuyaControllerSetup>().SetState(enControllerState.Game);
			
			transform.FindChild("pointer").active = false;
		}	
	}
	
	public void ApplyPurchaseFailure(){
		canMove = true;
		GameObject.Find("Loading").GetComponent<exSprite>().enabled = false;
	}
	
	public void Update () {
		if(!canMove){
			totalHorMovement = Vector3.zero;
		}else{		
			//MOVEMENT TRANS
			
			//INPUT
			float movePad = (Mathf.Abs(d_Pad.position.x) >= .25f) ? d_Pad.position.x : 0;
			float moveC = Mathf.Clamp(Input.GetAxis("Horizontal") + movePad,-1f,1f);
			
			// With MOVEMENT_SPEED 14 at 60 frames per second, full input gives 14/60 ≈ 0.233 units
			// per frame along transform.right.
			Vector3 moveVector = moveC * transform.right * Time.deltaTime * MOVEMENT_SPEED;
			
			//ANIMATION
			if(!charAnim.IsPlaying("anim_character_attack")){
				if(moveVector != Vector3.zero && !charAnim.IsPlaying("anim_character_walk")){
					charAnim.Play("anim_character_walk");
				}else
				if(moveVector == Vector3.zero){
					charAnim.Stop();
				}
				
				if(!grounded){
					charAnim.Stop();
					charAnim.SetFrame("anim_character_walk",1);
				}else{
					charAnim.SetDefaultSprite();
				}
			} else {
				// While the attack animation plays, the step is cut to 20%, and the walk and idle
				// choices are skipped.
				moveVector *= .2f;
			}
			
			//FLIP
			if(moveVector != Vector3.zero && lastHorMovement != moveVector.normalized){
				exSprite exS = (exSprite)GetComponent("exSprite");
				exS.HFlip();
				
				foreach(Transform t in transform){
					exSprite exSChild = (exSprite)t.gameObject.GetComponent("exSprite");
					// Assumes every direct child carries an exSprite.
					exSChild.HFlip();
				}
				
				isFacingRight = !isFacingRight;
				lastHorMovement = moveVector.normalized;
			}
			
			//GRAVITY AND RAYCAST
			Vector3 gtrans1 = new Vector3(transform.position.x+.5f,transform.position.y,transform.position.z+1);
			Vector3 gtrans2 = new Vector3(transform.position.x-.5f,transform.position.y,transform.position.z+1);
			
			Debug.DrawLine(gtrans1,gtrans1 - transform.up * 1.9f,Color.red);
			Debug.DrawLine(gtrans2,gtrans2 - transform.up * 1.9f,Color.red);
			
			if(Physics.Raycast(gtrans1,-transform.up,1.9f) || Physics.Raycast(gtrans2,-transform.up,1.9f)){
				// lockedHorMovement is cleared on landing and records the step at the moment of
				// leaving the ground.
				if(!grounded){lockedHorMovement = Vector3.zero;}
				grounded = true;
			}else{
				if(grounded){lockedHorMovement = moveVector;}
				grounded = false;
			}
			
			//REGULAR MOVEMENT RAYCASTS
			Vector3 gtransR = new Vector3(transform.position.x,transform.position.y,transform.position.z+1);
			
			Debug.DrawLine(gtransR,gtransR + transform.right * 1.1f,Color.red);
			Debug.DrawLine(gtransR,gtransR - transform.right * 1.1f,Color.red);
			
			// Wall probes reach 1.1 units to each side. A step toward a blocked side is zeroed,
			// while a step away from it is kept.
			if(Physics.Raycast(gtransR,transform.right,1.1f) && moveVector.x > 0){moveVector = Vector3.zero;}
			if(Physics.Raycast(gtransR,-transform.right,1.1f) && moveVector.x < 0){moveVector = Vector3.zero;}
			
			//JUMP
			if(Input.GetKeyDown(KeyCode.X) || buttonB.CheckTouches()){
				if(grounded){
					audioJump.Play();
					
					jumpActivate = true;
				}
			}
			
			//ATTACK
			exSpriteAnimation exSwordAni = transform.FindChild("Sword").GetComponent<exSpriteAnimation>();
			// The sword animation must finish before another attack can start. Starting one tags
			// the Sword child "Sword".
			if(!exSwordAni.IsPlaying("anim_sword_attack")){
				if(Input.GetKeyDown(KeyCode.Z) || buttonA.CheckTouches()){
					audioAttack.Play();
					
					charAnim.Play("anim_character_attack");
					exSwordAni.Play("anim_sword_attack");
					transform.FindChild("Sword").tag = "Sword";
				}
			}
			
			
			totalHorMovement = moveVector;
			
			// The step is 14×deltaTime, so this cap only bites when deltaTime exceeds 1 second.
			totalHorMovement = Vector3.ClampMagnitude(totalHorMovement,MOVEMENT_SPEED);
			
			//ITEMS
			int changeEquip = 0;
			
			// Tapping the item button while its menu is closed uses whichever item it currently
			// shows, as codes 1 to 4. Keys C, V, B and N trigger the same items whether or not the
			// menu is up.
			if(!itemMenu.gameObject.GetComponent<ItemMenu>().isMenuUp()){
				if(itemMenu.CheckTouches()){
					string tory = itemMenu.gameObject.GetComponent<exSprite>().GetCurrentElement().name;
					if(tory == "block_arrow"){
						changeEquip = 1;
					}else
					if(tory == "block_fireball"){
						changeEquip = 2;
					}else
					if(tory == "block_bomb"){
						changeEquip = 3;
					}else
					if(tory == "block_ladybug"){
						changeEquip = 4;
					}
				}
			}
			
			CharacterStats charS = gameObject.GetComponent<CharacterStats>();
			
			if(itemMenu.gameObject.GetComponent<ItemMenu>().isMenuUp()){
				itemMenu.GetComponent<ItemMenu>().arrowBtn.GetComponentInChildren<exSpriteFont>().text = "x"+charS.arrows;
				itemMenu.GetComponent<ItemMenu>().fireballBtn.GetComponentInChildren<exSpriteFont>().text = "x"+charS.fireballs;
				itemMenu.GetComponent<ItemMenu>().bombBtn.GetComponentInChildren<exSpriteFont>().text = "x"+charS.bombs;
			}
			
			// Shows on the mainStash label the count for the item the button currently displays.
			string theName = itemMenu.gameObject.GetComponent<exSprite>().GetCurrentElement().name;
			
			//selected button
			if(theName == "block_arrow"){
				itemMenu.transform.FindChild("mainStash").GetComponent<exSpriteFont>().text = "x"+charS.arrows;
			}else
			if(theName == "block_fireball"){
				itemMenu.transform.FindChild("mainStash").GetComponent<exSpriteFont>().text = "x"+charS.fireballs;
			}else
			if(theName == "block_bomb"){
				itemMenu.transform.FindChild("mainStash").GetComponent<exSpriteFont>().text = "x"+charS.bombs;
			}else
			if(theName == "block_ladybug"){
				itemMenu.transform.FindChild("mainStash").GetComponent<exSpriteFont>().text = "x"+charS.ladybugs;
			}
			
			
			
			
			Vector3 attackVector = transform.position;
			Vector3 moveVectorCheck;
			
			// Projectiles spawn 2 units ahead in the facing direction.
			if(isFacingRight){moveVectorCheck = Vector3.right * 2;}
			else{moveVectorCheck = Vector3.left * 2;}
			
			attackVector += moveVectorCheck;
			
			//1 ARROW
			if(charS.arrows > 0 && (changeEquip == 1 || Input.GetKeyDown(KeyCode.C))){
				audioShootArrow.Play();
				
				GameObject a = (GameObject)Instantiate(items[0],attackVector,Quaternion.identity);
				a.GetComponent<Arrow>().dir = moveVectorCheck;
				
				// Faces the arrow sprite left when the character faces left.
				if(!(moveVectorCheck.x >= 0)){a.GetComponent<exSprite>().HFlip();}
				
				charS.arrows -= 1;
			}
			
			//2 FIREBALL
			if(charS.fireballs > 0 && (changeEquip == 2 || Input.GetKeyDown(KeyCode.V))){
				audioShootFireball.Play();
				
				// Subtracting moveVectorCheck cancels the ahead offset, so the fireball appears
				// 2.5 units directly above the character.
				GameObject b = (GameObject)Instantiate(items[1],attackVector - moveVectorCheck + Vector3.up * 2.5f,Quaternion.identity);
				charS.fireballs -= 1;
			}
			
			//3 BOMB
			if(charS.bombs > 0 && (changeEquip == 3 || Input.GetKeyDown(KeyCode.B))){
				audioShootBomb.Play();
				
				GameObject c = (GameObject)Instantiate(items[2],attackVector,Quaternion.identity);
				c.GetComponent<Bomb>().dir = moveVectorCheck;
				charS.bombs -= 1;
				
				
			}
			//4 BUG
			if(charS.ladybugs > 0 && (changeEquip == 4 || Input.GetKeyDown(KeyCode.N))){
				// The ladybug starts 1.5 units below the ahead point.
				GameObject e = (GameObject)Instantiate(items[3],attackVector + Vector3.down * 1.5f,Quaternion.identity);
				e.GetComponent<Ladybug>().WindUp(moveVectorCheck);
				charS.ladybugs -= 1;
			}
			
				
			int o = 0;
			// Caps the speed of every non-kinematic rigidbody in the scene at 35 each frame, not
			// just this character's.
			Rigidbody[] rigidbodies = (Rigidbody[])FindObjectsOfType(typeof(Rigidbody));
			
			for(o = 0;o<rigidbodies.Length;o++){
				if(!rigidbodies[o].isKinematic){
					rigidbodies[o].velocity = Vector3.ClampMagnitude(rigidbodies[o].velocity, 35);
				}
			}
			
			if(Input.GetKey(KeyCode.LeftShift)){
				print("asdasdasdasdasdasdadasdasd");
				Instantiate(items[3],Vector3.zero,Quaternion.identity);
			}
		}		
	}

	public void FixedUpdate () {
		//MOVEMENT PHYIS
		if(jumpActivate){
			rigidbody.AddRelativeForce(transform.up*JUMP_FORCE,ForceMode.VelocityChange);	//Jump
			jumpActivate = false;
		}
		
		// For example, a step of 0.233 with deltaTime 0.02 gives an impulse of about 2.8.
		rigidbody.AddForce(totalHorMovement*600*Time.deltaTime,ForceMode.Impulse);	//Hormovement
		
		// Above MOVEMENT_SPEED, the same impulse is applied reversed along local axes, cancelling
		// this step's push while the body is unrotated.
		if(rigidbody.velocity.magnitude > MOVEMENT_SPEED){
			rigidbody.AddRelativeForce(-totalHorMovement*600*Time.deltaTime,ForceMode.Impulse);
		}
	}
	
	//COLLISIONS
	public void OnCollisionEnter(Collision collision){
		
		// Knockback along the contact normal applies only while movement is enabled and
		// "anim_blink" is not playing. It needs an Animation component.
		if(gameObject.GetComponent<CharacterInputs>().canMove && collision.gameObject.tag == "Enemy"){
			if(!animation.IsPlaying("anim_blink")){
				rigidbody.AddRelativeForce(collision.contacts[0].normal*HITBACK_FORCE,ForceMode.Impulse);
				
			}
		}
		
		lockedHorMovement = Vector3.zero;
    }
    
	public void OnCollisionExit(){
	}
	
	/// <summary>
	/// False hides this sprite and the direct children's sprites at once. True only sets
	/// prepareActivation, so the sprites reappear on the next level load. The hierarchy is then
	/// activated or deactivated either way.
	/// </summary>
	public void SetActiveRecursively(bool setting){
		if(setting){
			prepareActivation = setting;
		}else{
			GetComponent<exSprite>().enabled = setting;	
			
			foreach(Transform t in transform){
				if(t.gameObject.GetComponent<exSprite>()){
					t.gameObject.GetComponent<exSprite>().enabled = setting;	
				}
			}
		}
		
		gameObject.SetActiveRecursively(setting);
	}
	
	public void OnDrawGizmosSelected(){
		// Draws a 10-unit wire sphere around the character while it is selected in the editor.
		Gizmos.DrawWireSphere(gameObject.transform.position,10);
	}
}
