/*
 * Plays a scripted cutscene from a single Start coroutine. The wizard casts, then fire objects
 * switch on and blocks vanish one by one, with random gaps of up to a second between them. The
 * wizard then turns and walks right while the screen fades. Finally the code forces black, leaves
 * a persistent NewGame object and loads Opening.
 */
using System;
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour {

	public exSprite wizard;
	public GameObject[] allFire;
	public GameObject[] allBlocksToDestroy;
	public exSprite fadeToBlack;
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(2f);
		((Behaviour_Wizard)wizard.gameObject.GetComponent(typeof(Behaviour_Wizard))).player = GameObject.Find("SceneManagement");
		((exSpriteAnimation)wizard.gameObject.GetComponent(typeof(exSpriteAnimation))).Play("anim_wizard_fire");
		yield return new WaitForSeconds(1.5f);
		foreach(GameObject fire in allFire) {
			fire.active = true;
			yield return new WaitForSeconds(UnityEngine.Random.value);
		}
		foreach(GameObject block in allBlocksToDestroy) {
			block.active = false;
			yield return new WaitForSeconds(UnityEngine.Random.value);
		}
		
		StartCoroutine(FadeToBlack());
		wizard.HFlip();
		((exSpriteAnimation)wizard.gameObject.GetComponent(typeof(exSpriteAnimation))).Play("anim_wizard_walk");
		
		// The wizard walks for 120 frames at 6 units per second; at 60 frames per second that
		// takes two seconds, about as long as the fade.
		for(int i=0; i<120; i+=1) {
			wizard.gameObject.transform.Translate(Vector3.right/2.5f * Time.deltaTime * 15);
			yield return null;
		}
		fadeToBlack.color = Color.black;
        GameObject ng = new GameObject("NewGame");
        DontDestroyOnLoad(ng);
		Application.LoadLevel("Opening");
	}
	
	public virtual IEnumerator FadeToBlack () {
		fadeToBlack.color = Color.clear;
		for(float i=0; i<=1f; i+=.1f) {
			fadeToBlack.color = Color.Lerp(Color.clear, Color.black, i);
			yield return new WaitForSeconds(.2f);
		}
		fadeToBlack.color = Color.black;
	}
}
