/*
 * Passes each collision on this object to OnCollisionEnter handlers on its parent.
 */
using UnityEngine;

public class SendCollisionUp : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision collision)
	{
		transform.parent.SendMessage("OnCollisionEnter", collision);
	}

}
