/*
 * Throws a bomb that explodes on a timer. The first physics step applies one impulse along dir and
 * one spin around z. Start waits 1.5 s, calls Explode, then destroys the object 0.5 s later.
 * Explode plays the sound added in Awake, stops the body, turns off its gravity and plays the
 * explosion animation.
 */
using System.Collections;
using UnityEngine;

public class Bomb : MonoBehaviour
{
	public AudioClip clipExplode;
	private AudioSource audioExplode;
	public Vector3 dir;

	private bool thrown;

	public virtual AudioSource AddAudio( AudioClip clip , bool loop , bool playAwake , float vol )
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof( AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}

	public virtual void Awake()
	{
		audioExplode = AddAudio( clipExplode , false , false , 1.0f );
	}

	public virtual IEnumerator  Start()
	{
		yield return new WaitForSeconds (1.5f);
		Explode();
		yield return new WaitForSeconds (0.5f);
		Destroy(gameObject);
	}

	public virtual void FixedUpdate()
	{
		if( thrown == false )
		{
			rigidbody.AddForce( dir * 0.1f , ForceMode.Impulse );
			// The spin opposes horizontal travel: dir.x = 2 gives a z torque of -40.
			rigidbody.AddTorque( new Vector3( 0 , 0 , ( -dir.x * 20 ) ) , ForceMode.Impulse );
			thrown = true;
		}
	}

	public virtual void Explode()
	{
		audioExplode.Play();
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		((exSpriteAnimation) GetComponent(typeof( exSpriteAnimation))).Play("anim_explosion");
	}

}
