/*
 * Holds the player's health, inventory, equipment and respawn point, and reacts to physics
 * contacts: enemy hits deal damage through AddHP, item pickups raise counters or heal, and
 * pressing up inside a locked door's trigger spends a key and unlocks it. AddHP clamps HP to
 * MaxHP, starts Death at zero or below, and plays a blink that also acts as a short
 * invulnerability window. Death pauses play for two real seconds, refills HP, takes a cut of gold
 * and reloads the inn scene at lastInnPos. Equipping a sword or armor recomputes ATK, DEF and CHR
 * from both pieces, so both must be set.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class CharacterStats : MonoBehaviour
{


    /// <summary>
    /// Clips handed to AddAudio in Awake, one AudioSource per clip.
    /// </summary>
    public AudioClip clipHeal;
    public AudioClip clipHit;
    public AudioClip clipDeath;
    public AudioClip clipItemPickup;
    public AudioClip clipUnlock;

    /// <summary>
    /// Created in Awake, so every Play call in this class needs Awake to have run first.
    /// </summary>
    private AudioSource audioHeal;
    private AudioSource audioHit;
    private AudioSource audioDeath;
    private AudioSource audioItemPickup;
    private AudioSource audioUnlock;

    /// <summary>
    /// HP per heart: a small heart heals this much and a big heart raises MaxHP by this much.
    /// </summary>
    public int heartValue;
    public int MaxHP;
    public int HP;
    public int ATK;
    public int DEF;
    public int CHR;
    public int gold;
    public int arrows;
    public int fireballs;
    public int bombs;
    public int ladybugs;
    public int keys;

    public GameObject keyObj;
    public GameObject woodSword;
    public GameObject[] allSwords;
    public GameObject[] allArmors;
    public Sword equippedSword;
    /// <summary>
    /// Index into allSwords, with -1 meaning the woodSword prefab; EquipArmor treats -1 as no
    /// change.
    /// </summary>
    public int equippedSwordNum;
    public Armor equippedArmor;
    public int equippedArmorNum;
    public bool[] invSwords;
    public bool[] invArmors;

    public int shopInnNum;
    public int lastScene;
    public int lastInnScene;
    public Vector3 lastInnPos;
    /// <summary>
    /// While true, enemy contacts deal no damage and OnLevelWasLoaded clears nearby enemies before
    /// resetting it.
    /// </summary>
    public bool justLoaded;

    /// <summary>
    /// Defaults: one heart of 10 HP at full health, one of each consumable, ten sword and armor
    /// slots, nothing equipped.
    /// </summary>
    public CharacterStats()
    {
        heartValue = 10;
        MaxHP = heartValue;
        HP = MaxHP;
        arrows = 1;
        fireballs = 1;
        bombs = 1;
        ladybugs = 1;
        allSwords = new GameObject[10];
        allArmors = new GameObject[10];
        equippedSwordNum = -1;
        equippedArmorNum = -1;
        invSwords = new bool[10];
        invArmors = new bool[10];
        // Respawn target used by Death until something sets another inn scene and position.
        lastInnScene = 2;
        lastInnPos = new Vector3(23.3f, 9, 0);

    }

    /// <summary>
    /// Each call adds a separate AudioSource to this object, so the five sounds can play over each
    /// other.
    /// </summary>
    public virtual AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }

    public virtual void Awake()
    {
        audioHeal = AddAudio(clipHeal, false, false, 1f);
        audioHit = AddAudio(clipHit, false, false, 1f);
        audioDeath = AddAudio(clipDeath, false, false, 1f);
        audioItemPickup = AddAudio(clipItemPickup, false, false, 1f);
        audioUnlock = AddAudio(clipUnlock, false, false, 1f);
    }

    public virtual void Start()
    {
    }

    public virtual IEnumerator OnLevelWasLoaded()
    {
        if (justLoaded)
        {
            // Removes every Enemy-tagged collider within 10 units unless its first spawnable item
            // is named "Heart"; each such enemy needs an ItemSpawning in its children with at
            // least one item.
            Collider[] tempEnemyArray = Physics.OverlapSphere(gameObject.transform.position, 10.0f);
            for (int i = 0; i < tempEnemyArray.Length; i++)
            {
                Collider tempEnemy = tempEnemyArray[i];
                if (tempEnemy.tag == "Enemy")
                {
                    if (((ItemSpawning)tempEnemy.transform.GetComponentInChildren(typeof(ItemSpawning))).items[0].name != "Heart")
                    {
                        UnityEngine.Object.Destroy(tempEnemy.gameObject);
                    }
                }
            }

            // Waits out the frame before clearing justLoaded, so the deferred Destroy calls finish
            // before enemy contact can hurt again.
            yield return new WaitForEndOfFrame();
            justLoaded = false;
            print("Enemies Destroyed");
        }

        ((exSprite)GameObject.Find("HeartsForeground").GetComponent(typeof(exSprite))).color = Color.white;
        // Forces the hero and sword back to full opacity in case a blink left them faded when the
        // level changed.
        Color heroColor = ((exSprite)GetComponent(typeof(exSprite))).color;
        heroColor.a = 1.0f;
        ((exSprite)GetComponent(typeof(exSprite))).color = heroColor;

        Transform sword = transform.FindChild("Sword");
        Color swordColor = ((exSprite)sword.GetComponent(typeof(exSprite))).color;
        swordColor.a = 1.0f;
        ((exSprite)sword.GetComponent(typeof(exSprite))).color = swordColor;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        GameObject collGmObj = collision.gameObject;
        // The blink check makes the 1.5 second blink from AddHP an invulnerability window.
        if (!justLoaded && gameObject.GetComponent<CharacterInputs>().canMove && collGmObj.tag == "Enemy" && !animation.IsPlaying("anim_blink"))
        {
            EnemyStats enemyStats = (EnemyStats)collGmObj.GetComponent(typeof(EnemyStats));
            // Finds the EnemyStats on the object, then its parent, then the object named by
            // OriginReference.origin.
            if (!enemyStats && collGmObj.transform.parent) { enemyStats = (EnemyStats)collGmObj.transform.parent.GetComponent(typeof(EnemyStats)); }
            if (!enemyStats) { enemyStats = (EnemyStats)collGmObj.GetComponent<OriginReference>().origin.GetComponent(typeof(EnemyStats)); }

            // bossEffect is the least damage a hit can do, chosen by the enemy object's name.
            int bossEffect = 0;
            switch (enemyStats.gameObject.name)
            {
                case "StoneGolemPrefab":
                case "EyeballPrefab":
                case "BigSkeletonPrefab":
                    bossEffect = -2;
                    break;

                case "WizardPrefab":
                    bossEffect = -5;
                    break;

                default:
                    bossEffect = -1;
                    break;

            }

            // Damage is never above bossEffect: DEF 3 against ATK 5 gives min(-2, -1) = -2, while
            // DEF 5 against ATK 2 gives min(3, -1) = -1, so strong armor still loses 1 HP, or 5
            // against the wizard.
            int damage = Mathf.Min(DEF - enemyStats.ATK, bossEffect);
            StartCoroutine_Auto(AddHP(damage));
            print("pDEF: " + DEF + " eATK: " + enemyStats.ATK + " = " + damage);
        }
        else if (collision.gameObject.tag == "Item" && gameObject.tag == "Player")
        {
            // The pickup sound plays and the item is destroyed for any Item, even a name matching
            // no branch.
            audioItemPickup.Play();
            if (collGmObj.name == "Coin(Clone)")
            {
                int worth = ((Coin)collision.gameObject.GetComponent(typeof(Coin))).GetWorth();
                // Random.Range with ints excludes the maximum, so a worth of 0 yields 1 to 9 gold.
                gold += UnityEngine.Random.Range(1 + worth, 10 + worth);
            }
            else if (collGmObj.name == "BlockArrow(Clone)")
            {
                arrows++;
            }
            else if (collGmObj.name == "BlockFireball(Clone)")
            {
                fireballs++;
            }
            else if (collGmObj.name == "BlockBomb(Clone)")
            {
                bombs++;
            }
            else if (collGmObj.name == "BlockLadybug(Clone)")
            {
                ladybugs++;
            }
            else if (collGmObj.name == "HeartSmall(Clone)")
            {
                StartCoroutine_Auto(AddHP(heartValue));
            }
            else if (collGmObj.name == "Key(Clone)")
            {
                keys++;
            }
            else if (collGmObj.name == "Heart(Clone)")
            {
                // MaxHP rises first, then healing by the whole MaxHP is clamped in AddHP, which
                // fully heals.
                MaxHP += heartValue;
                StartCoroutine_Auto(AddHP(MaxHP));
            }
            Destroy(collGmObj);
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine each physics step the player stays inside a trigger.
    /// </summary>
    public virtual IEnumerator OnTriggerStay(Collider collider)
    {
        GameObject collGmObj = collider.gameObject;
        if (keys > 0 && collGmObj.name.Contains("Locked") && collGmObj.name.Contains("Door"))
        {
            // Accepts the W key or the d-pad pushed up past 0.75.
            if (Input.GetKey(KeyCode.W) || ((CharacterInputs)gameObject.GetComponent(typeof(CharacterInputs))).d_Pad.position.y > 0.75f)
            {
                keys--;
                audioUnlock.Play();
                GameObject newKeyObj = (GameObject)UnityEngine.Object.Instantiate(keyObj, gameObject.transform.position + Vector3.up * 2, Quaternion.identity);
                
                Collider newKeyCollider = newKeyObj.collider;
                // The rising key gets no collider so it cannot touch the player or the world.
                newKeyCollider.enabled = false;
                // Play is nearly frozen, so the loop times itself with realtimeSinceStartup and
                // lifts the key 0.015 units per frame for two real seconds.
                Time.timeScale = 0.0001f;

                float newTempPause = Time.realtimeSinceStartup + 2;

                while (Time.realtimeSinceStartup < newTempPause)
                {
                    newKeyObj.transform.Translate(Vector3.up * 0.015f);
                    yield return null;
                }

                UnityEngine.Object.Destroy(newKeyObj);
                Time.timeScale = 1;
                ((UnlockDoor)collGmObj.GetComponent(typeof(UnlockDoor))).Unlock();
            }
        }
    }

    public virtual int GetHP()
    {
        return HP;
    }

    public virtual int GetMaxHP()
    {
        return MaxHP;
    }

    /// <summary>
    /// Applies a signed HP change; negative values are damage, positive values heal, and zero only
    /// logs.
    /// </summary>
    public virtual IEnumerator AddHP(int num)
    {
        HP += num;
        if (HP <= 0)
        {
            // Death is started before clamping and sets HP back to MaxHP itself after its pause.
            StartCoroutine_Auto(Death());
        }
        if (HP > MaxHP)
        {
            // Example: HP 25 with MaxHP 30 after adding 10 gives 35, clamped to 30.
            HP = MaxHP;
        }
        // Damage taken
        if (num < 0)
        {
            audioHit.Play();
            animation.Play("anim_blink");
            Transform sword = transform.FindChild("Sword");
            sword.GetComponent<Animation>().Play("anim_blink");
            // Uses scaled time, so the blink lasts 1.5 game seconds.
            yield return new WaitForSeconds(1.5f);
            animation.Stop();

            // Stopping the animation may leave a faded alpha, so hero and sword are reset to
            // opaque.
            Color heroColor = ((exSprite)gameObject.GetComponent(typeof(exSprite))).color;
            heroColor.a = 1.0f;
            ((exSprite)gameObject.GetComponent(typeof(exSprite))).color = heroColor;

            sword = transform.FindChild("Sword");
            sword.GetComponent<Animation>().Stop();

            Color swordColor = ((exSprite)sword.GetComponent(typeof(exSprite))).color;
            swordColor.a = 1.0f;
            ((exSprite)sword.GetComponent(typeof(exSprite))).color = swordColor;
        }
        if (num > 0)
        {

            print("playing: " + audioHeal);
            audioHeal.Play();
        }
        Debug.Log(HP);

    }

    public virtual IEnumerator Death()
    {
        audioDeath.Play();
        // Slows play to near zero and turns the backdrop red, then waits two real seconds since
        // scaled time barely moves.
        Time.timeScale = 0.001f;
        float tempPause = Time.realtimeSinceStartup + 2;
        ((exSprite)GameObject.Find("Backdrop").GetComponent(typeof(exSprite))).color = Color.red;

        while (Time.realtimeSinceStartup < tempPause)
        {
            yield return null;
        }
        HP = MaxHP;
        // Keeps 85% of gold, rounded: 100 becomes 85 and 7 becomes 6 (5.95 rounded).
        gold = (int)Mathf.Round(gold * 0.85f);

        // The camera is moved only when the player died more than 450 units from the inn.
        if (!(Vector3.Distance(gameObject.transform.position, lastInnPos) <= 450))
        {
            Camera.main.transform.position = lastInnPos;
        }

        gameObject.transform.position = lastInnPos;
        ((DontGoThroughThings)gameObject.GetComponent(typeof(DontGoThroughThings))).ResetPosition();
        // Time is restored before the reload so the new scene does not start nearly frozen.
        Time.timeScale = 1;
        ((exSprite)GameObject.Find("Loading").GetComponent(typeof(exSprite))).enabled = true;
        // Loads the inn scene by build index; OnLevelWasLoaded then restores the hero's colors.
        Application.LoadLevel(lastInnScene);
    }

    public virtual int GetATK()
    {
        return ATK;
    }

    public virtual int GetDEF()
    {
        return DEF;
    }

    public virtual int GetCHR()
    {
        return CHR;
    }

    /// <summary>
    /// -1 selects woodSword; otherwise eSwordNum must index a filled allSwords slot holding a
    /// Sword.
    /// </summary>
    public virtual void EquipSword(int eSwordNum)
    {
        Sword tempSword = null;
        if (eSwordNum == -1)
        {
            tempSword = ((Sword)woodSword.GetComponent(typeof(Sword)));
        }
        else
        {
            tempSword = ((Sword)allSwords[eSwordNum].GetComponent(typeof(Sword)));
        }
        equippedSword = tempSword;
        equippedSwordNum = eSwordNum;

        // Assumes a child named "Sword" already exists; the new copy takes that name so later
        // lookups find it.
        UnityEngine.Object.Destroy(transform.FindChild("Sword").gameObject);

        GameObject weaponObj = (GameObject)UnityEngine.Object.Instantiate(tempSword.gameObject, gameObject.transform.position, Quaternion.identity);
        weaponObj.transform.parent = gameObject.transform;
        weaponObj.transform.localScale = Vector3.one;
        // Places the sword at a fixed offset on the hero and flips it to match the hero's facing.
        weaponObj.transform.localPosition = new Vector3(0, 17, 0.01f);
        weaponObj.name = "Sword";
        if (((exSprite)GetComponent(typeof(exSprite))).isHFlipped)
        {
            ((exSprite)weaponObj.GetComponent(typeof(exSprite))).HFlip();
        }


        // UpdateStats also reads equippedArmor, so armor must already be set.
        UpdateStats();
    }

    public virtual void EquipArmor(int eArmorNum)
    {
        // -1 leaves the current armor and stats unchanged.
        if (eArmorNum == -1) { return; }
        equippedArmor = ((Armor)allArmors[eArmorNum].GetComponent(typeof(Armor)));
        equippedArmorNum = eArmorNum;
        UpdateStats();
    }

    public virtual void UpdateEquips()
    {
        // Sword first; its UpdateStats call uses whatever armor is already equipped before
        // EquipArmor runs.
        EquipSword(equippedSwordNum);
        EquipArmor(equippedArmorNum);
    }

    public virtual void UpdateStats()
    {
        // Stats come only from equipment: a sword with ATK 3 and CHR 1 plus armor with DEF 2 and
        // CHR 2 gives ATK 3, DEF 2, CHR 3.
        ATK = equippedSword.ATK;
        DEF = equippedArmor.DEF;
        CHR = (equippedSword.CHR + equippedArmor.CHR);
    }

    public virtual void Main()
    {
    }
}
