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
		{
			exSprite[] tempItemArray = (exSprite[])(FindObjectsOfType(typeof(exSprite)));
			int tempLenArray = tempItemArray.Length;
			int tempL1 = 0;
			while(tempL1 < tempLenArray){
				exSprite sprite = (exSprite)tempItemArray[tempL1];
				{
					(sprite as exPlane).renderCamera = Camera.main;
				}
				tempL1++;
			}
		}
		{
			exSpriteFont[] tempItemArray2 = (exSpriteFont[])(FindObjectsOfType(typeof(exSpriteFont)));
			int tempLenArray2 = tempItemArray2.Length;
			int tempL2 = 0;
			while(tempL2 < tempLenArray2){
				exSpriteFont spriteFont = (exSpriteFont)tempItemArray2[tempL2];
				{
					(spriteFont as exPlane).renderCamera = Camera.main;
				}
				tempL2++;
			}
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
