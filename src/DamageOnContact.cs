/*
 * Each physics step the player stays in this trigger costs one HP unless their blink animation is
 * playing; enemies inside it are destroyed.
 */
using UnityEngine;

public class DamageOnContact : MonoBehaviour
{
	private CharacterStats playerStats;//cache player reference
	
	void Start ()
	{
		playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats)) as CharacterStats;
	}
	
	void OnTriggerStay (Collider collider)
	{
		if (collider.tag == "Player" && !playerStats.gameObject.animation.IsPlaying("anim_blink"))
		{
			playerStats.StartCoroutine(playerStats.AddHP(-1));
		}
		if (collider.tag == "Enemy")
		{
			Destroy(collider.gameObject);
		}
	}
}
