/*
 * A coin that plays its sound as soon as it is created and loses a quarter of its speed on every
 * collision. Its worth is only stored by SetWorth and returned by GetWorth.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	public AudioClip clipCoin;

	private AudioSource audioCoin;
	private	int	extraWorth;
	private	float timeAlive;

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
		audioCoin = AddAudio( clipCoin , false , false , 1.0f );
		audioCoin.Play();
	}

	public virtual void Update()
	{
		timeAlive += Time.deltaTime;
	}

	public virtual void OnCollisionEnter( Collision collision )
	{
		// The speed is cut before the check, so a hit at speed 10 is tested as 7.5 and removes a
		// coin that has lived longer than 4 seconds.
		rigidbody.velocity = rigidbody.velocity * 0.75f;

		if( rigidbody.velocity.magnitude < 8 && timeAlive > 4 )
		Destroy( gameObject );
	}

	public virtual int GetWorth()
	{
		return extraWorth;
	}

	public virtual void SetWorth( int worth )
	{
		extraWorth = worth;
	}

}
