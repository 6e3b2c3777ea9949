using UnityEngine;

public class Teleporter : MonoBehaviour
{	
	public string sceneName;//new level to load
	public Vector3 coordinates;
	private GameObject player;
	
	void Start() {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag != "Player") Destroy(collision.gameObject);
		else {
			if (coordinates == Vector3.zero && string.IsNullOrEmpty(sceneName)) {
				Debug.LogError("No coordinates or scene given for TELEPORT!");
				return;
			}
			
			//teleport player first
			var distance = Camera.main.far;
			
			if (coordinates != Vector3.zero) {
				Vector3 pmPos = player.transform.localPosition;
				
				if (Vector3.Distance(pmPos, coordinates) > distance) {
					//Camera is too far away, snap it!
					Camera.main.transform.localPosition = coordinates;
				}
			
				player.transform.localPosition = new Vector3(coordinates.x, coordinates.y, player.transform.position.z);
			}
				
			//Reset Rigidbody, *otherwise <InterruptingRaycasts> transfers Velocity from old to new scene*
			(player.GetComponent(typeof(DontGoThroughThings)) as DontGoThroughThings).ResetPosition();
									
			//then load level, if sceneName is provided
			if (!string.IsNullOrEmpty(sceneName)) {
				OuyaInputManager.initKeyStates();
				
				// Set current scene name on player, so when we die we go back to the right scene
				(player.GetComponent(typeof(CharacterStats)) as CharacterStats).lastScene = Application.loadedLevel;
				
				(GameObject.Find("Loading").GetComponent(typeof(exSprite)) as exSprite).enabled = true;
				if (sceneName == "Tunnel") {
					OuyaProductsSetup ouyaOPS = GameObject.Find("OuyaGameObject").GetComponent(typeof(OuyaProductsSetup)) as OuyaProductsSetup;
					ouyaOPS.OuyaCheckForPurchase();
				} else
					Application.LoadLevel(sceneName);
			} else
				Camera.main.far = distance;
		}
    }
}
