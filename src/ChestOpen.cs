//Put this script on a child of Chest wherever open chest spot is on screen
using UnityEngine;
using System.Collections;

public class ChestOpen : MonoBehaviour {
	
	public AudioClip clipChestOpen;
	private AudioSource audioChestOpen;
	
    public static int CHEST_CLOSED = 1;
    public static int CHEST_OPEN = 2;
    public int contentMultiplier = 1;
	//use this to make sure open chest objects are the only ones that spawn contents - like bubbles & coin - and that they only spawn ONE set of contents when C.o. is bumped with sword)
    public GameObject[] chestContents;
	//if you don't fill this in make sure contentMultiplier is set to zero since this defines what content will be released
	//denote wether this chest opener triggers changes in the world - like a crack in the wall or bridge extending or whatever
    public string chestTriggerName;
    private WorldState worldState;
	
    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
    	AudioSource audioChestOpen = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    	audioChestOpen.clip = clip;
    	audioChestOpen.loop = loop;
    	audioChestOpen.playOnAwake = playAwake;
    	audioChestOpen.volume = vol;	
    	return audioChestOpen;
    }

    void Awake() {
    	audioChestOpen = AddAudio(clipChestOpen, false, false, 1.0f);
    }

	void Start () {	
		worldState = GameObject.Find("WorldState").GetComponent(typeof(WorldState)) as WorldState;
		if (worldState.IsTriggered(chestTriggerName))
			Opened();
	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Sword") {
			audioChestOpen.Play();
			iTween.ShakePosition(gameObject, new Vector3(0.8f,0,0), 0.5f);
			StartCoroutine(Open());//callback here - CoinRise sequence
		}
	}
	
 	public IEnumerator Open() {
        exSprite sprite = gameObject.GetComponent(typeof(exSprite)) as exSprite;
        if (sprite.index == CHEST_OPEN) {
            print("Chest already open");
            yield break;
        }
        
        print("Chest opening");
        sprite.SetSprite(sprite.atlas, CHEST_OPEN, false);
        
        if (!(string.IsNullOrEmpty(chestTriggerName))) 
            worldState.SendMessage(chestTriggerName);
        
		foreach (GameObject i in chestContents) {
			for (int m=0;m<contentMultiplier;m++) {
				GameObject newObj = Instantiate(i, transform.position + Vector3.up * 4, Quaternion.identity) as GameObject;
				Vector3 newPos = newObj.transform.position;
				newPos.z = transform.position.z - 1;//without a collider the contents push thru the wall!
				newObj.transform.position = newPos;
				
				if (newObj.name=="Coin(Clone)")
					newObj.rigidbody.AddForce((new Vector3((Random.value*2-1)*0.5f,0,0)+Vector3.up)*30f, ForceMode.Impulse);
				else
					newObj.rigidbody.AddForce(Vector3.up * 15, ForceMode.VelocityChange);	
  			yield return new WaitForSeconds(0.5f);
  			
  			}
		}
	}
	
	void Opened() {
        exSprite sprite = gameObject.GetComponent(typeof(exSprite)) as exSprite;
		sprite.SetSprite(sprite.atlas, CHEST_OPEN, false);
	}
}
