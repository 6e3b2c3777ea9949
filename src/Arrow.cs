/*
 * Each physics step adds an impulse along dir; the object is destroyed one second after Start.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public Vector3 dir;

	public virtual void Start()
	{
		Destroy(gameObject , 1);
	}

	public virtual void FixedUpdate()
	{
		rigidbody.AddForce( dir * 10 , ForceMode.Impulse );
	}

}
