/*
 * Replaces this locked door with a copy of doorNormal that inherits its destination, recording
 * doorTriggerName so Start unlocks it again when the scene reloads.
 */
using UnityEngine;

public class UnlockDoor : MonoBehaviour
{
	public GameObject doorNormal;
	
	public string sceneName;
	public Vector2 coordinates;
	public string doorTriggerName;
	private WorldState worldState;
	
	void Start () {
		worldState = GameObject.Find("WorldState").GetComponent(typeof(WorldState)) as WorldState;
	
		if (worldState.IsTriggered(doorTriggerName)) 
			Unlock();
	}
	
	public void Unlock() {
		// Without a replacement prefab nothing changes.
		if (doorNormal)
		{
			if (!(string.IsNullOrEmpty(doorTriggerName))) 
				worldState.SendMessage(doorTriggerName);

			GameObject doorNew = Instantiate(doorNormal, transform.position, transform.rotation) as GameObject;
			doorNew.transform.parent = gameObject.transform.parent;
			// Scale is reset after parenting so the copy takes its new parent's scale.
			doorNew.transform.localScale = Vector3.one;
			(doorNew.GetComponent(typeof(DoorOpen)) as DoorOpen).sceneName = sceneName;
			(doorNew.GetComponent(typeof(DoorOpen)) as DoorOpen).coordinates = coordinates;
			
			Destroy(gameObject);
		}
	}
}
