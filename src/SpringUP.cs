/*
 * Launches the player upward once per contact: a collision records them, and the next physics step
 * applies one impulse.
 */
using UnityEngine;

public class SpringUP : MonoBehaviour {
	
	public AudioClip clipBounce;
	private AudioSource audioBounce;
	public int springForce = 105;
	private bool sprung = false;
	private GameObject doSpring;

    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
    	AudioSource audioBounce = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    	audioBounce.clip = clip;
    	audioBounce.loop = loop;
    	audioBounce.playOnAwake = playAwake;
    	audioBounce.volume = vol;	
    	return audioBounce;
    }

    void Awake() {
    	audioBounce = AddAudio(clipBounce, false, false, 1.0f);
    }
			
	void OnCollisionEnter(Collision collision) {
		
		// sprung blocks repeat launches until the player leaves the collider.
		if (!sprung) {
			if (collision.gameObject.tag == "Player") {
				audioBounce.Play();
				doSpring = collision.gameObject;
				sprung = true;
			}
		}
		
	}

	void FixedUpdate ()
 	{
	   		if (doSpring) {
		 		// With the default springForce of 105 the impulse is 1365 upward; clearing
		 		// doSpring limits it to one step.
		 		doSpring.rigidbody.AddForce(Vector3.up * springForce * 13, ForceMode.Impulse); //* 13 because i couldn't get a bigger number in the inspector
		 		doSpring = null;
		 	}
	}

	/// <summary>
	/// Leaving re-arms the spring.
	/// </summary>
	void OnCollisionExit(Collision collision) {
		if (collision.gameObject.tag == "Player")
			sprung = false;
	}
}
