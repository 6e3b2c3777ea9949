using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[Serializable]
public class CharacterStats : MonoBehaviour
{


    public AudioClip clipHeal;
    public AudioClip clipHit;
    public AudioClip clipDeath;
    public AudioClip clipItemPickup;
    public AudioClip clipUnlock;

    private AudioSource audioHeal;
    private AudioSource audioHit;
    private AudioSource audioDeath;
    private AudioSource audioItemPickup;
    private AudioSource audioUnlock;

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
    public int equippedSwordNum;
    public Armor equippedArmor;
    public int equippedArmorNum;
    public bool[] invSwords;
    public bool[] invArmors;

    public int shopInnNum;
    public int lastScene;
    public int lastInnScene;
    public Vector3 lastInnPos;
    public bool justLoaded;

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
        lastInnScene = 2;
        lastInnPos = new Vector3(23.3f, 9, 0);

    }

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

            yield return new WaitForEndOfFrame();
            justLoaded = false;
            print("Enemies Destroyed");
        }

        ((exSprite)GameObject.Find("HeartsForeground").GetComponent(typeof(exSprite))).color = Color.white;
        Color temp_1_30;
        GameObject gameObj_1_50 = gameObject;

        temp_1_30.r = ((exSprite)gameObj_1_50.GetComponent(typeof(exSprite))).color.r;
        temp_1_30.g = ((exSprite)gameObj_1_50.GetComponent(typeof(exSprite))).color.g;
        temp_1_30.b = ((exSprite)gameObj_1_50.GetComponent(typeof(exSprite))).color.b;
        temp_1_30.a = 1.0f;
        ((exSprite)gameObj_1_50.GetComponent(typeof(exSprite))).color = temp_1_30;

        Color temp_1_31;
        Transform tempSword_1_51 = transform.FindChild("Sword");

        temp_1_31.r = ((exSprite)tempSword_1_51.GetComponent(typeof(exSprite))).color.r;
        temp_1_31.g = ((exSprite)tempSword_1_51.GetComponent(typeof(exSprite))).color.g;
        temp_1_31.b = ((exSprite)tempSword_1_51.GetComponent(typeof(exSprite))).color.b;
        temp_1_31.a = 1.0f;
        ((exSprite)tempSword_1_51.GetComponent(typeof(exSprite))).color = temp_1_31;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        GameObject collGmObj = collision.gameObject;
        if (!justLoaded && gameObject.GetComponent<CharacterInputs>().canMove && collGmObj.tag == "Enemy" && !animation.IsPlaying("anim_blink"))
        {
            EnemyStats enemyStats = (EnemyStats)collGmObj.GetComponent(typeof(EnemyStats));
            if (!enemyStats && collGmObj.transform.parent) { enemyStats = (EnemyStats)collGmObj.transform.parent.GetComponent(typeof(EnemyStats)); }
            if (!enemyStats) { enemyStats = (EnemyStats)collGmObj.GetComponent<OriginReference>().origin.GetComponent(typeof(EnemyStats)); }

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

            int _tmp1 = Mathf.Min(DEF - enemyStats.ATK, bossEffect);
            StartCoroutine_Auto(AddHP(_tmp1));
            print("pDEF: " + DEF + " eATK: " + enemyStats.ATK + " = " + _tmp1);
        }
        else if (collision.gameObject.tag == "Item" && gameObject.tag == "Player")
        {
            audioItemPickup.Play();
            if (collGmObj.name == "Coin(Clone)")
            {
                int _tmp2 = ((Coin)collision.gameObject.GetComponent(typeof(Coin))).GetWorth();
                gold = (gold + UnityEngine.Random.Range(1 + _tmp2, 10 + _tmp2));
            }
            else if (collGmObj.name == "BlockArrow(Clone)")
            {
                int _tmp4 = 1;
                _tmp4 = (arrows + _tmp4);
                arrows = _tmp4;
            }
            else if (collGmObj.name == "BlockFireball(Clone)")
            {
                int _tmp5 = 1;
                _tmp5 = (fireballs + _tmp5);
                fireballs = _tmp5;
            }
            else if (collGmObj.name == "BlockBomb(Clone)")
            {
                int _tmp6 = 1;
                _tmp6 = (bombs + _tmp6);
                bombs = _tmp6;
            }
            else if (collGmObj.name == "BlockLadybug(Clone)")
            {
                int _tmp7 = 1;
                _tmp7 = (ladybugs + _tmp7);
                ladybugs = _tmp7;
            }
            else if (collGmObj.name == "HeartSmall(Clone)")
            {
                StartCoroutine_Auto(AddHP(heartValue));
            }
            else if (collGmObj.name == "Key(Clone)")
            {
                int _tmp9 = 1;
                _tmp9 = (keys + _tmp9);
                keys = _tmp9;
            }
            else if (collGmObj.name == "Heart(Clone)")
            {
                int _tmp8 = heartValue;
                _tmp8 = (MaxHP + _tmp8);
                MaxHP = _tmp8;
                StartCoroutine_Auto(AddHP(MaxHP));
            }
            Destroy(collGmObj);
        }
    }

    public virtual IEnumerator OnTriggerStay(Collider collider)
    {
        GameObject collGmObj = collider.gameObject;
        if (keys > 0 && collGmObj.name.Contains("Locked") && collGmObj.name.Contains("Door"))
        {
            if (Input.GetKey(KeyCode.W) || ((CharacterInputs)gameObject.GetComponent(typeof(CharacterInputs))).d_Pad.position.y > 0.75f)
            {
                keys = (keys - 1);
                audioUnlock.Play();
                GameObject newKeyObj = (GameObject)UnityEngine.Object.Instantiate(keyObj, gameObject.transform.position + Vector3.up * 2, Quaternion.identity);
                
                Collider newKeyCollider = newKeyObj.collider;
                newKeyCollider.enabled = false;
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

    public virtual IEnumerator AddHP(int num)
    {
        HP = (HP + num);
        if (HP <= 0)
        {
            StartCoroutine_Auto(Death());
        }
        if (HP > MaxHP)
        {
            HP = MaxHP;
        }
        // Damage taken
        if (num < 0)
        {
            audioHit.Play();
            animation.Play("anim_blink");
            Color temp_0_44;
            Transform tempSword_0_93 = transform.FindChild("Sword");


            tempSword_0_93.GetComponent<Animation>().Play("anim_blink");
            yield return new WaitForSeconds(1.5f);
            animation.Stop();

            temp_0_44.r = ((exSprite)gameObject.GetComponent(typeof(exSprite))).color.r;
            temp_0_44.g = ((exSprite)gameObject.GetComponent(typeof(exSprite))).color.g;
            temp_0_44.b = ((exSprite)gameObject.GetComponent(typeof(exSprite))).color.b;
            temp_0_44.a = 1.0f;
            ((exSprite)gameObject.GetComponent(typeof(exSprite))).color = temp_0_44;

            tempSword_0_93 = transform.FindChild("Sword");
            tempSword_0_93.GetComponent<Animation>().Stop();

            Color temp_0_45;
            temp_0_45.r = ((exSprite)tempSword_0_93.GetComponent(typeof(exSprite))).color.r;
            temp_0_45.g = ((exSprite)tempSword_0_93.GetComponent(typeof(exSprite))).color.g;
            temp_0_45.b = ((exSprite)tempSword_0_93.GetComponent(typeof(exSprite))).color.b;
            temp_0_45.a = 1.0f;
            ((exSprite)tempSword_0_93.GetComponent(typeof(exSprite))).color = temp_0_45;
        }
        if (num > 0)
        {

            print(RuntimeServices.op_Addition("playing: ", audioHeal));
            audioHeal.Play();
        }
        Debug.Log(HP);

    }

    public virtual IEnumerator Death()
    {
        audioDeath.Play();
        Time.timeScale = 0.001f;
        float tempPause = Time.realtimeSinceStartup + 2;
        ((exSprite)GameObject.Find("Backdrop").GetComponent(typeof(exSprite))).color = Color.red;

        while (Time.realtimeSinceStartup < tempPause)
        {
            yield return null;
        }
        HP = MaxHP;
        gold = (int)Mathf.Round(((int)gold) * 0.85f);

        if (!(Vector3.Distance(gameObject.transform.position, lastInnPos) <= 450))
        {
            Camera.main.transform.position = lastInnPos;
        }

        gameObject.transform.position = lastInnPos;
        ((DontGoThroughThings)gameObject.GetComponent(typeof(DontGoThroughThings))).ResetPosition();
        Time.timeScale = 1;
        ((exSprite)GameObject.Find("Loading").GetComponent(typeof(exSprite))).enabled = true;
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

        UnityEngine.Object.Destroy(transform.FindChild("Sword").gameObject);

        GameObject weaponObj = (GameObject)UnityEngine.Object.Instantiate(tempSword.gameObject, gameObject.transform.position, Quaternion.identity);
        weaponObj.transform.parent = gameObject.transform;
        weaponObj.transform.localScale = Vector3.one;
        weaponObj.transform.localPosition = new Vector3(0, 17, 0.01f);
        weaponObj.name = "Sword";
        if (((exSprite)GetComponent(typeof(exSprite))).isHFlipped)
        {
            ((exSprite)weaponObj.GetComponent(typeof(exSprite))).HFlip();
        }


        UpdateStats();
    }

    public virtual void EquipArmor(int eArmorNum)
    {
        if (eArmorNum == -1) { return; }
        Armor tempNudeArmor = ((Armor)allArmors[eArmorNum].GetComponent(typeof(Armor)));

        equippedArmor = tempNudeArmor;
        equippedArmorNum = eArmorNum;
        UpdateStats();
    }

    public virtual void UpdateEquips()
    {
        EquipSword(equippedSwordNum);
        EquipArmor(equippedArmorNum);
    }

    public virtual void UpdateStats()
    {
        ATK = equippedSword.ATK;
        DEF = equippedArmor.DEF;
        CHR = (equippedSword.CHR + equippedArmor.CHR);
    }

    public virtual void Main()
    {
    }
}
