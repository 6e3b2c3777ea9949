/*
 * Maps Ouya controller input from player 1 onto on-screen touch controls in Game state and onto a
 * pointer-driven button menu in Menu state. Awake subscribes HandleButtonEvents to
 * OuyaInputManager and OnDestroy unsubscribes it. Start applies the initial controllerState and
 * finds the ControlPad and InvGUI children that the Game-state handlers search under. Buttons are
 * forwarded as forced presses on TouchButton, ItemMenu and SpriteTouchButton components, while the
 * D-pad and left stick drive the EasyMobileJoystick's outsideSourcePosition. In Menu state,
 * SetState collects every SpriteTouchButton in posNum order, and UpdatePointerIndex moves the
 * pointer among them, wrapping at both ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OuyaControllerSetup : MonoBehaviour
{
	/// <summary>
	/// HandleButtonEvents acts only on this player's events, and Update reads only this player's
	/// axes.
	/// </summary>
	private OuyaSDK.OuyaPlayer player = OuyaSDK.OuyaPlayer.p1;
	/// <summary>
	/// m_inputAction and m_keyEnum record the last event received from any player.
	/// </summary>
	private OuyaSDK.InputAction m_inputAction = OuyaSDK.InputAction.none;
	private OuyaSDK.KeyEnum m_keyEnum = OuyaSDK.KeyEnum.NONE;
	/// <summary>
	/// Found in Start, so Game-state handling needs Start to have run first.
	/// </summary>
	private GameObject controlPad;
	private GameObject playerInv;

	public GameObject pointer;

	/// <summary>
	/// Menu buttons in ascending posNum order, rebuilt each time Menu state is entered; menuIndex
	/// indexes into this list.
	/// </summary>
	private List<SpriteTouchButton> stButtons;
	/// <summary>
	/// True while a D-pad direction is held, which keeps Update from overwriting the joystick with
	/// the analog stick.
	/// </summary>
	private bool usingDPad;
	/// <summary>
	/// Gate for UpdatePointerIndex: it is false during the 0.25 s stick delay, and move requests
	/// made then are dropped.
	/// </summary>
	private bool menuReady;
	/// <summary>
	/// Public, so the value set in the inspector is the state Start applies.
	/// </summary>
	public enControllerState controllerState;
	private int menuIndex;

	public AudioClip clipPointerMove;

	private AudioSource audioPointerMove;

	/// <summary>
	/// Defaults are an empty button list, menu input open and Game state.
	/// </summary>
	public OuyaControllerSetup()
	{
		stButtons = new List<SpriteTouchButton>();
		menuReady = true;
		controllerState = enControllerState.Game;
	}

	/// <summary>
	/// Each call adds another AudioSource component to this object and configures it from the
	/// arguments.
	/// </summary>
	public virtual AudioSource AddAudio( AudioClip clip , bool loop , bool playAwake , float vol )
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof( AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}

	public virtual void Awake()
	{
		audioPointerMove = AddAudio( clipPointerMove , false , false , 1.0f );
		// OnDestroy unsubscribes using a delegate built the same way.
		OuyaInputManager.OuyaButtonEvent.addButtonEventListener( new OuyaInputManager.OuyaButtonEvent.ButtonEventHandler( HandleButtonEvents ) );
	}

	public virtual void Start()
	{
		// Runs before controlPad is looked up. Neither branch of SetState touches controlPad, and
		// SetState does nothing while this component is disabled.
		SetState( controllerState );

		controlPad = gameObject.transform.FindChild("ControlPad").gameObject;
		playerInv = gameObject.transform.FindChild("InvGUI").gameObject;
	}

	public virtual void OnDestroy()
	{
		OuyaInputManager.OuyaButtonEvent.removeButtonEventListener( new OuyaInputManager.OuyaButtonEvent.ButtonEventHandler( HandleButtonEvents ) );
	}

	/// <summary>
	/// Every event is recorded, then only this player's events are acted on. Each key has its own
	/// if, and inside it the current controllerState picks the action; states with no case do
	/// nothing.
	/// </summary>
	public virtual void HandleButtonEvents( OuyaSDK.OuyaPlayer p, OuyaSDK.KeyEnum b, OuyaSDK.InputAction bs )
	{
		m_inputAction = bs;
		m_keyEnum = b;
		
		if( player == p )
		{
			//O press
			if( b == OuyaSDK.KeyEnum.BUTTON_O && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						// In Game, O presses the control pad's B_button. In Menu it activates the
						// highlighted button, but only while that button's collider is enabled.
						TouchButton thisButton = (TouchButton) controlPad.transform.FindChild("B_button").GetComponent(typeof( TouchButton));
						thisButton.ForceTrueReturn();
						break;
					case enControllerState.Menu:
						if( stButtons[menuIndex].collider.enabled == true )
						stButtons[menuIndex].ForceTrueReturn();
						break;
					default:
						break;
				}
			}

			//U Press
			if( b == OuyaSDK.KeyEnum.BUTTON_U && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						// In Game, U and A both press the same A_button.
						TouchButton thisButton = (TouchButton) controlPad.transform.FindChild("A_button").GetComponent(typeof( TouchButton));
						thisButton.ForceTrueReturn();
						break;
					case enControllerState.Menu:

						break;
					default:
						break;
				}
			}

			//Y Button
			if( b == OuyaSDK.KeyEnum.BUTTON_Y && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						// controlPad was found as a direct child of this transform, so its parent
						// is this transform and this finds the same InvGUI child that playerInv
						// holds.
						InvGUI thisInv = (InvGUI) controlPad.transform.parent.FindChild("InvGUI").GetComponent(typeof( InvGUI));
						thisInv.Init();
						break;
					default:
						break;
				}
			}

			//A Button
			if( b == OuyaSDK.KeyEnum.BUTTON_A && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						TouchButton thisButton = (TouchButton) controlPad.transform.FindChild("A_button").GetComponent(typeof( TouchButton));
						thisButton.ForceTrueReturn();
						break;
					case enControllerState.Menu:

						break;
					default:
						break;
				}
			}

			//L1 Button
			if( b == OuyaSDK.KeyEnum.BUTTON_L1 && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						// L1, R1 and L2 call the bomb, arrow and fireball presses on the ItemMenu
						// under ItemsMenu.
						ItemMenu menu = (ItemMenu) controlPad.transform.FindChild("ItemsMenu").GetComponent(typeof( ItemMenu));
						menu.BombBtnPress();
						break;
					default:
						break;
				}
			}

			//R1 Button
			if( b == OuyaSDK.KeyEnum.BUTTON_R1 && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						ItemMenu menu = (ItemMenu) controlPad.transform.FindChild("ItemsMenu").GetComponent(typeof( ItemMenu));
						menu.ArrowBtnPress();
						break;
					default:
						break;
				}
			}

			//L2 Button
			if( b == OuyaSDK.KeyEnum.BUTTON_L2 && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						ItemMenu menu = (ItemMenu) controlPad.transform.FindChild("ItemsMenu").GetComponent(typeof( ItemMenu));
						menu.FireballBtnPress();
						break;
					default:
						break;
				}
			}
			
			//R2 Button
			if( b == OuyaSDK.KeyEnum.BUTTON_R2 && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						// R2 forces a press on the SpriteTouchButton attached to ItemsMenu itself.
						SpriteTouchButton btn = (SpriteTouchButton) controlPad.transform.FindChild("ItemsMenu").GetComponent(typeof( SpriteTouchButton));
						btn.ForceTrueReturn();
						break;
					case enControllerState.Menu:

						break;
					default:
						break;
				}
			}

			//Dpad Up
			if( b == OuyaSDK.KeyEnum.DPAD_UP && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						// A D-pad press sets one joystick axis to ±1 and its release sets it back
						// to 0. Up and down drive y; left and right drive x.
						thisStick.outsideSourcePosition.y = 1.0f;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				// Set on any D-pad press in any state, so Update stops feeding the analog stick
				// while a direction is held.
				usingDPad = true;
			}
			
			if( b == OuyaSDK.KeyEnum.DPAD_UP && bs == OuyaSDK.InputAction.up )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.y = 0;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				// Any release clears the flag, even while another direction is still held, and
				// Update resumes copying the stick on the next frame.
				usingDPad = false;
			}

			//Dpad Down
			if( b == OuyaSDK.KeyEnum.DPAD_DOWN && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.y = -1.0f;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				usingDPad = true;
			}
			
			if( b == OuyaSDK.KeyEnum.DPAD_DOWN && bs == OuyaSDK.InputAction.up )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.y = 0;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				usingDPad = false;
			}

			//Dpad Left
			if( b == OuyaSDK.KeyEnum.DPAD_LEFT && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.x = -1.0f;
						break;
					case enControllerState.Menu:
						// In Menu, left and right move the pointer one step at once. Passing false
						// skips the delay, but the move still needs menuReady.
						StartCoroutine( UpdatePointerIndex( -1 , false ) );
						break;
					default:
						break;
				}
				usingDPad = true;
			}
			
			if( b == OuyaSDK.KeyEnum.DPAD_LEFT && bs == OuyaSDK.InputAction.up )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.x = 0;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				usingDPad = false;
			}

			//Dpad Right
			if( b == OuyaSDK.KeyEnum.DPAD_RIGHT && bs == OuyaSDK.InputAction.down )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.x = 1.0f;
						break;
					case enControllerState.Menu:
						StartCoroutine( UpdatePointerIndex( 1 , false ) );
						break;
					default:
						break;
				}
				usingDPad = true;
			}
			
			if( b == OuyaSDK.KeyEnum.DPAD_RIGHT && bs == OuyaSDK.InputAction.up )
			{
				switch ( controllerState )
				{
					case enControllerState.Game:
						EasyMobileJoystick thisStick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
						thisStick.outsideSourcePosition.x = 0;
						break;
					case enControllerState.Menu:
						
						break;
					default:
						break;
				}
				usingDPad = false;
			}
		}
	}

	/// <summary>
	/// In Game, copies the left stick's LX/LY into the joystick every frame unless the D-pad is in
	/// use. In Menu, a stick pushed past 0.5 either way asks for a pointer move every frame, and
	/// menuReady lets through only one per 0.25 s.
	/// </summary>
	public virtual void Update()
	{
		if( usingDPad == false && controllerState == enControllerState.Game )
		{
			EasyMobileJoystick stick = (EasyMobileJoystick) controlPad.transform.FindChild("Joystick").GetComponent(typeof( EasyMobileJoystick));
			stick.outsideSourcePosition = new Vector2( OuyaInputManager.GetAxis("LX", player), OuyaInputManager.GetAxis("LY", player) );
		}
		else if( controllerState == enControllerState.Menu )
		{
			float lxAxis =  OuyaInputManager.GetAxis("LX", player);
			
			if( lxAxis < -0.5f )
			{
				// StartCoroutine runs the body up to its first yield straight away, so menuReady
				// is already false when the next frame asks again. Holding the stick for one
				// second moves the pointer about four times.
				StartCoroutine( UpdatePointerIndex( -1 , true ) );
			}
			else if( lxAxis > 0.5f )
			{
				StartCoroutine( UpdatePointerIndex( 1 , true ) );
			}
		}
	}

	/// <summary>
	/// While this component is disabled the call returns at once and controllerState stays
	/// unchanged.
	/// </summary>
	public virtual void SetState( enControllerState state )
	{
		if( enabled == false )
			return;

		controllerState = state;

		switch( controllerState )
		{
			case enControllerState.Game:
				// Game hides the pointer; Menu shows it and rebuilds stButtons from every
				// SpriteTouchButton in the scene.
				pointer.active = false;
				break;
			case enControllerState.Menu:
				pointer.active = true;
				stButtons = new List<SpriteTouchButton>();

				SpriteTouchButton[] allTouchButtons = (SpriteTouchButton[]) FindObjectsOfType( typeof( SpriteTouchButton ) );

				// Each pass picks the button with the smallest posNum above the previous pick.
				// Example: posNum 2, 0, 5 gives 0, then 2, then 5. This needs distinct posNum
				// values below 9999. A pass that finds no larger value keeps thisBtn from the pass
				// before and adds it again.
				int i = 0;
				int lastNum = -1;
				SpriteTouchButton thisBtn = null;
				while( i < allTouchButtons.Length )
				{
					int thisNum = 9999;
					foreach ( SpriteTouchButton x in allTouchButtons )
					{
							if( x.posNum > lastNum && x.posNum < thisNum )
							{
								thisNum = x.posNum;
								thisBtn = x;
							}
					}
					lastNum = thisNum;
					stButtons.Add(thisBtn);

					i++;
				}
				
				// A step of 0 places the pointer on the button at menuIndex, which keeps its value
				// from any earlier menu.
				StartCoroutine( UpdatePointerIndex( 0 , false ) );
				break;
			default:
			
				break;
		}
	}

	/// <summary>
	/// With joystick true, it closes menuReady and waits 0.25 s of real time before moving, so the
	/// delay still applies when Time.timeScale is 0. Any call made while menuReady is false does
	/// nothing.
	/// </summary>
	public virtual IEnumerator UpdatePointerIndex( int indexDirection , bool joystick )
	{
		if ( menuReady == true )
		{
			if( joystick == true )
			{
				menuReady = false;
				float waitTime = Time.realtimeSinceStartup + 0.25f;
				while( Time.realtimeSinceStartup < waitTime )
				{
					yield return null;
				}
				menuReady = true;
			}

			// Steps and wraps: with 3 buttons, index 2 plus 1 becomes 0, and index 0 minus 1
			// becomes 2.
			menuIndex += indexDirection;
			
			SpriteTouchButton[] btns = stButtons.ToArray();
			if( menuIndex < 0 )
				menuIndex = btns.Length - 1;
			
			if( menuIndex > btns.Length - 1 )
				menuIndex = 0;
				
			// Logs the chosen button, then puts the pointer 0.05 viewport units to its left at the
			// same height and plays the move sound.
			print( btns[menuIndex].gameObject.name + " : " + menuIndex );
			((exViewportPosition) pointer.GetComponent(typeof( exViewportPosition))).x = ((exViewportPosition) btns[menuIndex].GetComponent(typeof( exViewportPosition))).x - 0.05f;
			((exViewportPosition) pointer.GetComponent(typeof( exViewportPosition))).y = ((exViewportPosition) btns[menuIndex].GetComponent(typeof( exViewportPosition))).y;
			audioPointerMove.Play();
		}
	}

	/// <summary>
	/// Compares this object's x position with the given button's x position and returns a negative,
	/// zero or positive result, as float.CompareTo does.
	/// </summary>
	public virtual int CompareTo ( SpriteTouchButton x )
	{
		return transform.position.x.CompareTo( x.transform.position.x );
	}

}
