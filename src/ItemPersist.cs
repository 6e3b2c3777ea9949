/*
 * Keeps its object across scene loads and freezes any rigidbody after each load.
 */
using UnityEngine;

public class ItemPersist : MonoBehaviour {
	
	
 	public virtual void Start () {
		DontDestroyOnLoad(gameObject);
   	}
   	
   	public virtual void OnLevelWasLoaded () {
   		if(rigidbody) {
   			rigidbody.useGravity = false;
   			rigidbody.isKinematic = true;
   		}
   	}
}
