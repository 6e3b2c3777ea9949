using UnityEngine;

public class SendCollisionUp : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision collision)
	{
		((Component) transform.parent).SendMessage("OnCollisionEnter", collision);
	}

}
