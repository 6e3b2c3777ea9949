/*
 * Chooses what an enemy leaves behind and places a door that leads to bossNextScene. It sits on a
 * child of the enemy, and the enemy's death sequence calls SpawnItem, which usually drops a random
 * entry of items with an upward impulse. If the first item is named Heart, the spawner also gives
 * a special reward, spawns the door and sends the parent's name to WorldState. If WorldState
 * already reports that name as triggered, Start spawns the door and removes the parent at once.
 */
using UnityEngine;

[System.Serializable]
public class ItemSpawning : MonoBehaviour
{
    public GameObject[] items;
	public string bossNextScene;

	private WorldState worldState;

	public void Start()
	{
	    worldState = (WorldState)GameObject.Find("WorldState").GetComponent(typeof(WorldState));
	    if(worldState.IsTriggered(transform.parent.gameObject.name))
        {
		    SpawnDoor();
		    Destroy(transform.parent.gameObject);
        }
	}

	public void SpawnItem()
	{
	    int item=-1;

		// Integer Random.Range excludes its upper bound, so this picks an index from 1 to
		// items.Length-2. Index 4 or a roll under 0.7 both fall back to index 0.
		if(Random.value<0.25f)	item=Random.Range(1,items.Length-1);
		if(Random.value<0.7f || item==4) item=0;

		if(items[0].name=="Heart")
	    {
	        item=0;
	    // The parent named WizardPrefab bursts fifteen copies of items[4] with their projectile
	    // behaviour and colliders turned off. They fall and vanish within 1.5 seconds, and no
	    // other item is dropped.
	    if(gameObject.transform.parent.gameObject.name=="WizardPrefab")
	    {
            item=-1;
            audio.Play();
	        for(int i=0; i<15; i++)
	        {
	            GameObject proj;
		        proj = (GameObject)Instantiate(items[4], transform.position-Vector3.up*5+new Vector3(0,0,-8), Quaternion.Euler(0,0,90));
		            ((Projectile)proj.GetComponent(typeof(Projectile))).enabled=false;
	                proj.collider.enabled=false;
	                proj.rigidbody.useGravity=true;
	                proj.rigidbody.drag=10;
	                proj.rigidbody.constraints=RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	                proj.rigidbody.AddForce((new Vector3((Random.value*2-1)*0.5f,0,0)+Vector3.up)*350, ForceMode.Impulse);
	                Destroy(proj, Random.value*1.5f);
	        }
	    }
	    else
	    {
		    GameObject go;
		    // Any other parent gets a chest whose only content is items[2], with a multiplier from
		    // 15 to 29. The chest starts opening immediately.
		    go = (GameObject)Instantiate(items[1], transform.position, Quaternion.identity);
		    go.collider.enabled=false;
		    ((exSprite)go.GetComponent(typeof(exSprite))).enabled=false;
		    ((ChestOpen)go.GetComponent(typeof(ChestOpen))).contentMultiplier=Random.Range(15,30);
		    ((ChestOpen)go.GetComponent(typeof(ChestOpen))).chestContents=new GameObject[1];
		    ((ChestOpen)go.GetComponent(typeof(ChestOpen))).chestContents[0]=items[2];
		    ((ChestOpen)go.GetComponent(typeof(ChestOpen))).StartCoroutine_Auto(((ChestOpen)go.GetComponent(typeof(ChestOpen))).Open());
        }
        SpawnDoor();
        print(transform.parent.gameObject.name);
	    worldState.SendMessage(transform.parent.gameObject.name);
	    }


		if(item==-1)	return;
		GameObject go2;
		go2 = (GameObject)Instantiate(items[item], transform.position+Vector3.up, Quaternion.identity);
		if(go2.name=="Coin(Clone)")
		((Coin)go2.GetComponent(typeof(Coin))).SetWorth(Mathf.CeilToInt(((EnemyStats)transform.parent.GetComponent(typeof(EnemyStats))).ATK*0.5f));
		go2.rigidbody.AddForce((new Vector3((Random.value*2-1)*0.5f,0,0)+Vector3.up)*30, ForceMode.Impulse);
	}
	public void SpawnDoor()
		{
		GameObject go;
		go = (GameObject)Instantiate(items[3], new Vector3(transform.position.x, 8.8f, 0.2f), Quaternion.identity);
		go.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		((DoorOpen)go.GetComponent(typeof(DoorOpen))).sceneName=bossNextScene;
		((DoorOpen)go.GetComponent(typeof(DoorOpen))).coordinates= new Vector2(56, 24);
		}
}
