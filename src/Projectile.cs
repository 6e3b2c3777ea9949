/*
 * Moves a sprite at direction times SPEED on every physics step and destroys it after lifeTime
 * seconds or at its first collision. SetDirection must run before Start for the sprite flip to
 * match.
 */
using UnityEngine;

[System.Serializable]
public class Projectile : MonoBehaviour
	{
	public float lifeTime=3.0f;

	public int SPEED = 6;

	private Vector3 direction = Vector3.down;

	public void Start()
		{
		Destroy(gameObject, lifeTime);
		if(!(direction.x<=0))	((exSprite)GetComponent(typeof(exSprite))).HFlip();
		}
	public void OnCollisionEnter(Collision collision)
		{
		Destroy(gameObject);
		}

	public void FixedUpdate()
		{
		rigidbody.velocity=direction*SPEED;
		}

	public void SetDirection (Vector3 direction)
		{
		this.direction=direction;
		}

	public Vector3 GetDirection ()
		{
		return direction;
		}
	}
