/*
 * A block the sword hits to activate a linked object: it enables the object if hidden, sends it
 * TriggeredEffect, shows its own active sprite and reports an optional trigger name to WorldState,
 * which Start queries so the block re-applies itself on scene load.
 */
using UnityEngine;

public class TriggerBlock : MonoBehaviour {
	
	public AudioClip clipActivate;
	private AudioSource audioActivate;
	
	public GameObject triggeredObject;
	public string optionalWorldTrigger;
	private WorldState worldState;
	
    /// <summary>
    /// Frame indices in the sprite's atlas for the two block states.
    /// </summary>
    public static int TRIGGER_INACTIVE = 19;  
    public static int TRIGGER_ACTIVE = 20;

    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
    	AudioSource audioActivate = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    	audioActivate.clip = clip;
    	audioActivate.loop = loop;
    	audioActivate.playOnAwake = playAwake;
    	audioActivate.volume = vol;	
    	return audioActivate;
    }

    void Awake() {
    	audioActivate = AddAudio(clipActivate, false, false, 1.0f);
    }
		
	void Start () {
		worldState = GameObject.Find("WorldState").GetComponent(typeof(WorldState)) as WorldState;
	
		if (worldState.IsTriggered(optionalWorldTrigger)) 
			Trigger();
	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Sword") {
			audioActivate.Play();
			Trigger();
		}
	}

	void Trigger() {
		if (!triggeredObject.active) {
			triggeredObject.SetActiveRecursively(true);
			
			//Reset renderCamera of exPlane-Objects, they might have been enabled when their renderer.material was not set 
			Camera cam = Camera.main;
			// The triggered object must carry an exSprite, read here as its exPlane base.
			exPlane plane = triggeredObject.GetComponent(typeof(exSprite)) as exSprite;
			plane.renderCamera = cam; 
		}	
		// Sent on every activation; receivers such as the Slide components ignore repeats
		// themselves.
		triggeredObject.SendMessage("TriggeredEffect");
		
        exSprite sprite = gameObject.GetComponent(typeof(exSprite)) as exSprite;
		sprite.SetSprite(sprite.atlas, TRIGGER_ACTIVE, false);
		
		if (!(string.IsNullOrEmpty(optionalWorldTrigger))) 
			worldState.SendMessage(optionalWorldTrigger);
	}
}
