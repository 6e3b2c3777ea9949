/*
 * Sets the camera's orthographic size from screen height: a 600-pixel-high screen gives 300 ×
 * 0.025 = 7.5 units.
 */
using UnityEngine;

[System.Serializable]
public class AutoOrthographicResize : MonoBehaviour{

	// Use this for initialization
	public virtual void  Start (){
		camera.orthographicSize = (Screen.height / 2) * 0.025F;
	}
	
	public virtual void  Main (){
	}
}
