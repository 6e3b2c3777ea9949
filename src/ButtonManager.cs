/*
 * Runs the title menu: each frame it polls three touch buttons and matching keys to start a new
 * game, resume a saved one or toggle sound, whose setting persists in PlayerPrefs as "soundOn".
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {

	
	public SpriteTouchButton newBtn;
	public SpriteTouchButton loadBtn;
	public SpriteTouchButton soundBtn;
	private bool soundOn = true;
	
	private GameObject soundSystem;//enable/disable speaker object - if ('sounds') off - disable speakerObject
	// Use this for initialization
	void Start () {
		
		soundSystem = GameObject.Find("SoundSystem");
		// A missing key reads as 1, so sound starts on.
		soundOn = PlayerPrefs.GetInt("soundOn", 1)==1 ? true : false;
		
		// unregister backup, toggle manually to register
		if (!soundOn)
		{
			// Setting true first makes ToggleSound take its muting branch and flip back to false.
			soundOn = true;
			ToggleSound();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (newBtn.CheckTouches() || Input.GetKeyDown(KeyCode.Z)) {
			Debug.Log("New Game Initiated");
			Application.LoadLevel("Intro");
		} else if (loadBtn.CheckTouches() || Input.GetKeyDown(KeyCode.X)) {
			// Resume works only after a level has been stored; otherwise the press is ignored.
			if (PlayerPrefs.HasKey("currentLevel")) {
				Debug.Log("Loading last game played");
				Application.LoadLevel("Opening");
			} else
				return;
		} else if (soundBtn.CheckTouches() || Input.GetKeyDown(KeyCode.S)) {
			ToggleSound();
		}
	}
		
	public void ToggleSound() {
		
		if (soundOn) {
			soundBtn.gameObject.GetComponent<exSprite>().color = new Color(0.2f,0.2f,0.2f);
			soundSystem.active = false;
			AudioListener.volume = 0;
		} else {
			soundBtn.gameObject.GetComponent<exSprite>().color = Color.white;
			soundSystem.active = true;
			AudioListener.volume = 1;
			soundSystem.audio.Play();
		}
		
		soundOn = !soundOn;
		PlayerPrefs.SetInt("soundOn", !soundOn ? 0 : 1);
		PlayerPrefs.Save();
	}
}
