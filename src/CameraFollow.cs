/*
 * Keeps the camera object alive across level loads and points every ex2D sprite and sprite font at
 * the main camera after each load. Each frame, it eases toward the target, drifts upward, and pins
 * z at -10.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour{

	public Transform target;
	public float dampening = 0.1f;

	public virtual void  Start (){
		// Keeping the object alive is what lets OnLevelWasLoaded run in later scenes.
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void  OnLevelWasLoaded (){
		foreach(exSprite sprite in FindObjectsOfType(typeof(exSprite))){
			sprite.renderCamera = Camera.main;
		}
		foreach(exSpriteFont spriteFont in FindObjectsOfType(typeof(exSpriteFont))){
			spriteFont.renderCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// With dampening 0.1, the factor is 10 × deltaTime, so at 60 fps the camera closes about a
		// sixth of the gap each frame.
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, target.position, (1 / (dampening)) * Time.deltaTime);
		Vector3 position = gameObject.transform.position;
		// The drift is added after the ease, so the camera rises about 6.67 units per second ahead
		// of the target.
		position.y += 6.6666665F * Time.deltaTime;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		// The lerp also moves z toward the target's z, so z is reset here every frame.
		position.z = -10;
		gameObject.transform.position = position;
	}
	
	public virtual void  Main (){
	}
}
