/*
 * Keeps its game object alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoadScript : MonoBehaviour
{
    public virtual void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
