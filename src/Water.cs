/*
 * Acts as a water trigger zone. Each instance adds its own splash AudioSource in Awake and shifts
 * itself 2 units along z in Start. Surface pieces (isWaterTop) play the splash and spawn two
 * short-lived splash sprites beside anything that enters. Lower pieces emit bubbles around the
 * Player while it stays inside, throttled by the shared waiting flag that the ProduceBubble
 * coroutine sets and clears. Rigidbodies get mass 0.85 while inside and 1 on exit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Water : MonoBehaviour
{
    public AudioClip clipSplash;

    private AudioSource audioSplash;

    public bool isWaterTop;
    public GameObject splash;
    public GameObject bubble;

    /// <summary>
    /// True during the random 0.25–0.5 s gap after a bubble; while set, OnTriggerStay starts no new
    /// coroutine, giving at most one bubble per gap.
    /// </summary>
    private bool waiting = false;

    /// <summary>
    /// Each call adds a further AudioSource component to this GameObject and returns it configured.
    /// </summary>
    public virtual AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        AudioSource newAudio = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        
        return newAudio;
    }

    public virtual void Awake()
    {
        // Created in Awake so the source exists before any trigger callback calls Play on it.
        audioSplash = AddAudio(clipSplash, false, false, 1);
    }

    public virtual void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-2);
    }
    
    public virtual void OnTriggerEnter(Collider collider)
    {
        if(isWaterTop && splash != null)
        {
            audioSplash.Play();

            Vector3 pos1 = new Vector3(collider.gameObject.transform.position.x - 1, collider.gameObject.transform.position.y + 0.5f, -2);
            GameObject leftSplash = (GameObject)Instantiate(splash, pos1, Quaternion.identity);
            leftSplash.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // The right-hand copy at x+1 is mirrored with HFlip so the two splashes face apart.
            Destroy(leftSplash, 0.25f);

            Vector3 pos2 = new Vector3(collider.gameObject.transform.position.x + 1, collider.gameObject.transform.position.y + 0.5f, -2);
            GameObject rightSplash = (GameObject)Instantiate(splash, pos2, Quaternion.identity);
            rightSplash.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            ((exSprite)rightSplash.GetComponent(typeof(exSprite))).HFlip();
            Destroy(rightSplash, 0.25f);
        }

        if(collider.gameObject.rigidbody)
            collider.gameObject.rigidbody.mass = 0.85f;
    }

    public virtual void OnTriggerStay(Collider collider)
    {
        if(!isWaterTop && !waiting && collider.tag == "Player")
            StartCoroutine(ProduceBubble(Random.Range(0.25f, 0.5f), collider));
    }

    public virtual IEnumerator ProduceBubble(float time, Collider collider)
    {
        // Returning here leaves waiting false, so every stay callback starts another coroutine
        // that ends at once.
        if(bubble == null)
            yield break;

        // Player at (3, 4) gives a bubble anywhere in x 2..4, y 3..5, at z -0.2.
        Vector3 bubblePos = new Vector3(collider.gameObject.transform.position.x + Random.Range(-1f, 1f), collider.gameObject.transform.position.y + Random.Range(-1f, 1f), -0.2f);
        GameObject newBubble = (GameObject)Instantiate(bubble, bubblePos, Quaternion.identity);
        newBubble.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Destroy(newBubble, 1.5f);

        waiting = true;

        yield return new WaitForSeconds(time);

        waiting = false;
    }
    
    public virtual void OnTriggerExit(Collider collider) 
    {
        // Mass is set to 1 rather than restored to its value before entry.
        if(collider.gameObject.rigidbody)
            collider.gameObject.rigidbody.mass = 1;
        
        // Unity names prefab instances with "(Clone)", so spawned bubbles leaving the trigger are
        // removed before their 1.5 s timer.
        if(collider.gameObject.name == "Bubble(Clone)")
            Destroy(collider.gameObject);
    }
}
