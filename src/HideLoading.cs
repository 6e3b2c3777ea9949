/*
 * Turns off this object's exSprite each time a level finishes loading.
 */
using UnityEngine;

public class HideLoading : MonoBehaviour
{
	public virtual void OnLevelWasLoaded()
	{
		((Behaviour) GetComponent(typeof( exSprite))).enabled = false;
	}

}
