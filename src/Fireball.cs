/*
 * A fireball pushed upward by an impulse on every physics step. It explodes when its vertical
 * velocity turns negative, and Start's timer also calls Explode after one second and destroys the
 * object 0.5 s after that.
 */
using System.Collections;
using UnityEngine;

public class Fireball : MonoBehaviour
{
	public AudioClip clipExplode;

	private AudioSource audioExplode;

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
		yield return new WaitForSeconds (1);
		// This call runs even if Update has already triggered Explode.
		Explode();
		yield return new WaitForSeconds (0.5f);
		Destroy(gameObject);
	}

	public virtual void Update()
	{
		if( rigidbody.velocity.y < 0 )
		Explode();
	}

	public virtual void FixedUpdate()
	{
		// The 25-unit upward impulse keeps being applied after Explode has zeroed the velocity.
		rigidbody.AddForce( Vector3.up * 25 , ForceMode.Impulse );
	}

	public virtual void Explode()
	{
		audioExplode.Play();
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		((exSpriteAnimation) GetComponent(typeof( exSpriteAnimation))).Play("anim_explosion");
	}

}
