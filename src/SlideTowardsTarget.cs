/*
 * Runs the ending sequence. On wake, it destroys every DontDestroyOnLoadScript object except
 * SoundSystem. iTween then slides this object to the target over 60 seconds, after a 1-second
 * delay. When the move ends, AnimComplete fades to black, activates blocksToFix, fades back to
 * clear, destroys SoundSystem and loads Title.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class SlideTowardsTarget : MonoBehaviour{

	private float time = 60;
	public Transform target;
	public exSprite fadeToWhite;
	public GameObject[] blocksToFix;

	public virtual void  Awake (){
		foreach(DontDestroyOnLoadScript s in FindObjectsOfType(typeof(DontDestroyOnLoadScript))){
			// Skipping SoundSystem keeps the audio playing through the ending; AnimComplete
			// destroys it just before leaving.
			if (s.gameObject.name != "SoundSystem") {
				Destroy(s.gameObject);
			}
		}
	}
	
	// Use this for initialization
	public virtual void  Start (){
		Hash args = new Hash();
		args.Add("position", target.position);
		args.Add("time", time);
		args.Add("delay", 1);
		args.Add("easetype", "linear");
		// iTween calls AnimComplete by name on this object, so renaming that method breaks the
		// chain.
		args.Add("oncomplete", "AnimComplete");
		iTween.MoveTo(gameObject, args);
	}
	
	public virtual IEnumerator  AnimComplete (){
		yield return new WaitForSeconds(1);
		// Waiting for the fade to finish means the blocks switch on while the screen is fully
		// black.
		yield return StartCoroutine_Auto(FadeToWhite());
		foreach(GameObject block in blocksToFix){
			block.active = true;
		}
		yield return StartCoroutine_Auto(FadeToClear());
		yield return new WaitForSeconds(1);
		Destroy(GameObject.Find("SoundSystem"));
		Application.LoadLevel("Title");
	}
	
	public virtual IEnumerator  FadeToWhite (){
		fadeToWhite.color = Color.clear;
		float i = 0;
		// The loop takes 0.1 steps every 0.2 seconds, about eleven steps or 2.2 seconds. The
		// assignment after the loop sets exact black wherever the float sum stopped.
		while (i <= 1) {
			fadeToWhite.color = Color.Lerp(Color.clear, Color.black, i);
			yield return new WaitForSeconds(0.2F);
			i += 0.1F;
		}
		fadeToWhite.color = Color.black;
	}
	
	public virtual IEnumerator  FadeToClear (){
		fadeToWhite.color = Color.black;
		float i = 0;
		while (i <= 1) {
			fadeToWhite.color = Color.Lerp(Color.black, Color.clear, i);
			yield return new WaitForSeconds(0.2F);
			i += 0.1F;
		}
		fadeToWhite.color = Color.clear;
	}
	
	public virtual void  Main (){
	}
}
