/*
 * Tracks an enemy's health and reacts to being hit. A sword trigger takes the attacker's ATK from
 * the CharacterStats on the sword's parent, and AddHP applies the resulting damage. A hit that
 * leaves the enemy alive plays a sound, flashes, sets a one-second hit flag and queues a knockback
 * for the next physics step. Death freezes the body, asks a child ItemSpawning for a drop after
 * one second and then destroys the enemy. Start must find an object tagged Player, because
 * FixedUpdate aims knockback away from it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyStats : MonoBehaviour
	{
	public AudioClip clipHit;
	public AudioClip clipDeath;
	private AudioSource audioHit;
	private AudioSource audioDeath;

	private int KNOCK_BACK = 20;
	private bool attackedRecently;
	private bool wasAttackedRecently;

	private bool tookDamage;

	public int MaxHP = 100;
	private int HP = 100;
	public int ATK = 1;
	public int DEF = 1;

	private GameObject player;

	/// <summary>
	/// Each call adds a new AudioSource, so the hit and death clips get separate sources and can
	/// play independently.
	/// </summary>
	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol) {
	AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
	newAudio.clip = clip;
	newAudio.loop = loop;
	newAudio.playOnAwake = playAwake;
	newAudio.volume = vol;
	return newAudio;
	}

	public void Awake () {
	audioHit = AddAudio(clipHit, false, false, 1.0f);
	audioDeath = AddAudio(clipDeath, false, false, 1.0f);
	}

	public void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		// Setting HP from MaxHP here lets a MaxHP value set in the inspector replace the field
		// default.
		HP=MaxHP;
	}

	public bool GetAttackedRecently()
	{
		return attackedRecently;
	}

	public void SetAttackedRecently(bool attackedRecently)
	{
		this.attackedRecently=attackedRecently;
	}

	public bool WasAttackedRecently()
	{
		return wasAttackedRecently;
	}

	public void SetWasAttackedRecently(bool wasAttackedRecently)
	{
		this.wasAttackedRecently=wasAttackedRecently;
	}

	public IEnumerator WasAttackedRecentlyWait()
	{
		yield return new WaitForSeconds(1.0f);
		wasAttackedRecently=false;
	}

	/// <summary>
	/// Only clears attackedRecently after the delay; callers set the flag through
	/// SetAttackedRecently.
	/// </summary>
	public IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
		attackedRecently=false;
	}
	public void OnTriggerEnter (Collider collider)
		{
		if(collider.tag=="Sword")
		{
		    print(this.gameObject);
			int pATK = ((CharacterStats)collider.transform.parent.GetComponent(typeof(CharacterStats))).GetATK();
			// Every hit does at least 1 damage: DEF 1 against ATK 5 gives -4, while DEF 10 against
			// ATK 5 gives 5, which Min turns into -1.
			int wasHit = Mathf.Min(DEF-pATK, -1);
			AddHP(wasHit);
			print(this.name+" eDEF: "+DEF+" pATK: "+pATK+" = "+wasHit);

		}
		}
	public void AddHP (int num)
	{
	    print(this.name+" HP: "+HP+" + "+num+" = "+(HP+num));
		HP += num;
		// Healing is capped at MaxHP, but there is no floor, so HP can go below zero.
		if(HP>MaxHP)	HP=MaxHP;

		if(HP<=0)
		{
		    audioDeath.Play();
			if(GetComponent(typeof(exSpriteAnimation)))	((exSpriteAnimation)GetComponent(typeof(exSpriteAnimation))).Stop();
			animation.Play("anim_blink");
			StartCoroutine_Auto(Death());
		}
		else if(num<0)
		{
		    audioHit.Play();
			wasAttackedRecently=true;
			StartCoroutine_Auto(WasAttackedRecentlyWait());

			// The knockback waits for FixedUpdate, which applies it once and clears this flag.
			tookDamage=true;
			animation.Play("anim_flash");
		}
		}
	public void FixedUpdate()
	{
		if(tookDamage)
		{
			// Pushes away from the player along x and upward, scaled by KNOCK_BACK, and skips the
			// push while the death blink is playing.
			if(!animation.IsPlaying("anim_blink"))	gameObject.rigidbody.AddRelativeForce(((new Vector3(transform.position.x-player.transform.position.x,0,0)).normalized+Vector3.up)*KNOCK_BACK, ForceMode.Impulse);
			tookDamage=false;
		}

	}
	public IEnumerator Death()
	{
	rigidbody.velocity=Vector3.zero;
	rigidbody.useGravity=false;
	collider.enabled=false;
	foreach(Transform t in transform)
	if(t.collider)
	{
	t.gameObject.collider.enabled=false;
	}
		yield return new WaitForSeconds(1.0f);
		((ItemSpawning)gameObject.GetComponentInChildren(typeof(ItemSpawning))).SpawnItem();
		Destroy(gameObject);
	}
}
