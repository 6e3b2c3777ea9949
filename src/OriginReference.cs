/*
 * Stores one GameObject reference, origin, for other components to read.
 */
using UnityEngine;

public class OriginReference : MonoBehaviour
{
	public GameObject origin;

}
