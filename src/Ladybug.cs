/*
 * Crawls a ladybug over surfaces. WindUp sets the travel direction and mirrors the sprite for
 * leftward travel. FixedUpdate moves the ladybug and tilts it around z when its two raycasts find
 * an edge or a wall. Start makes it explode after 30 seconds, which stops its motion and plays the
 * explosion animation.
 */
using System.Collections;
using UnityEngine;

public class Ladybug : MonoBehaviour
{
	public int ATK;

	private Vector3 direction;
	private bool hasTurnedRecently;

	public Ladybug()
	{
		direction = Vector3.zero;
	}

	public virtual IEnumerator  Start()
	{
		yield return new WaitForSeconds (30);
		Explode();
	}

	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
		Debug.DrawLine(transform.position, transform.position-(transform.up * 1.5f), Color.red);
		Debug.DrawLine(transform.position, transform.position+((transform.right * direction.x) * 0.1f), Color.red);
		Debug.DrawLine(transform.position, transform.position-(transform.up * 0.25f), Color.green);
		Vector3 dir = Vector3.zero;
		// Scaling by Time.deltaTime*60 gives 0.05 units per step at 60 fps, whatever the step
		// rate.
		transform.Translate( (dir + direction) * 0.05f * Time.deltaTime * 60 );
		// With no surface within 1.5 below, it rotates over the edge. With direction.x = 1 that is
		// -45°, and a hit 0.1 ahead gives +45° instead.
		if( hasTurnedRecently == false && Physics.Raycast(transform.position, -transform.up, 1.5f) == false )
		{
			transform.Rotate( new Vector3( 0 , 0 , 90 ) * -direction.x / 2 );
			transform.Translate( (direction) * 0.1f * Time.deltaTime * 60 );
			hasTurnedRecently = true;
		}
		else if( hasTurnedRecently == false && Physics.Raycast(transform.position, transform.right * direction.x, 0.1f) == true )
		{
			transform.Rotate( new Vector3( 0 , 0 , 90 ) * direction.x / 2 );
			hasTurnedRecently = true;
		}
		else if( hasTurnedRecently == true )
		{
			// The step after a turn skips both raycasts and only moves, so turns cannot happen on
			// two steps in a row.
			hasTurnedRecently = false;
		}
	}

	public virtual void WindUp( Vector3 dir )
	{
		direction = dir;
		// Zero counts as rightward; only a negative x mirrors the sprite.
		if( !(dir.x >= 0) )
		{
			((exSprite) GetComponent(typeof( exSprite))).HFlip();
		}
	}

	public virtual void Explode()
	{
		direction = Vector3.zero;
		((exSpriteAnimation) GetComponent(typeof( exSpriteAnimation))).Play("anim_explosion");
	}

}
