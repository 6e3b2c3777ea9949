[System.Serializable]
public class InvGUI : UnityEngine.MonoBehaviour
{
    public SpriteTouchButton swordBtn;
    public SpriteTouchButton armorBtn;
    public SpriteTouchButton exitBtn;
    public SpriteTouchButton defaultSwordBtn;
    public UnityEngine.GameObject swordDisplay;
    public UnityEngine.GameObject armorDisplay;
    public exSpriteFont statPreview;
    private UnityEngine.GameObject currentlySelected;
    private bool isReady;
    private CharacterStats playerStats;
    private UnityEngine.GameObject controlPad;
    public virtual void Start()
    {
        playerStats = (CharacterStats)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
        controlPad = UnityEngine.GameObject.Find("ControlPad");
        ((UnityEngine.Component)this).gameObject.SetActiveRecursively(false);
    }
    public virtual void Init()
    {
        UnityEngine.Time.timeScale = 0.001f;
        ((ControlManager)controlPad.GetComponent(typeof(ControlManager))).SetControlsActive(false);
        ((UnityEngine.Component)this).gameObject.SetActiveRecursively(true);
        StartCoroutine_Auto(WaitForReady());
    }
    public virtual System.Collections.IEnumerator WaitForReady()
    {
        float storedZ = ((UnityEngine.Component)this).gameObject.transform.position.z;
        UnityEngine.Vector3 hiddenPosition = ((UnityEngine.Component)this).gameObject.transform.position;
        hiddenPosition.z = -1000000;
        ((UnityEngine.Component)this).gameObject.transform.position = hiddenPosition;
        yield return null;
        UnityEngine.Vector3 restoredPosition = ((UnityEngine.Component)this).gameObject.transform.position;
        restoredPosition.z = storedZ;
        ((UnityEngine.Component)this).gameObject.transform.position = restoredPosition;
        StartCoroutine_Auto(ActivateSwordsDisplay());
        float pauseEndTime = UnityEngine.Time.realtimeSinceStartup + 0.5f;
        while (UnityEngine.Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return null;
        }
        isReady = true;
    }
    public virtual void Update()
    {
        if (!isReady)
        {
            return;
        }
        if (swordBtn.CheckTouches())
        {
            StartCoroutine_Auto(ActivateSwordsDisplay());
        }
        if (armorBtn.CheckTouches())
        {
            StartCoroutine_Auto(ActivateArmorsDisplay());
        }
        if (exitBtn.CheckTouches() || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            ((OuyaControllerSetup)((UnityEngine.Component)((UnityEngine.Component)this).transform.parent).gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Game);
            ((ControlManager)controlPad.GetComponent(typeof(ControlManager))).SetControlsActive(true);
            ((UnityEngine.Component)this).gameObject.SetActiveRecursively(false);
            UnityEngine.Time.timeScale = 1;
            isReady = false;
        }
        if (defaultSwordBtn.CheckTouches())
        {
            playerStats.EquipSword(-1);
            SetButtons(playerStats.equippedSwordNum, swordDisplay);
        }
        int i = 0;
        for (; i < 10; i++)
        {
            SpriteTouchButton btn = (SpriteTouchButton)((UnityEngine.Component)swordDisplay.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition("Sword", (i + 1)))).GetComponent(typeof(SpriteTouchButton));
            if ((true == ((UnityEngine.Component)btn).active) && (btn.CheckTouches()))
            {
                playerStats.EquipSword(i);
                SetButtons(playerStats.equippedSwordNum, swordDisplay);
            }
        }
        i = 0;
        for (; i < 10; i++)
        {
            SpriteTouchButton btn = (SpriteTouchButton)((UnityEngine.Component)armorDisplay.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition("Armor", i))).GetComponent(typeof(SpriteTouchButton));
            if ((true == ((UnityEngine.Component)btn).active) && (btn.CheckTouches()))
            {
                playerStats.EquipArmor(i);
                SetButtons(playerStats.equippedArmorNum, armorDisplay);
            }
        }
    }
    public virtual System.Collections.IEnumerator ActivateSwordsDisplay()
    {
        armorDisplay.SetActiveRecursively(false);
        swordDisplay.SetActiveRecursively(true);
        for (int i = 0; i < 10; i++)
        {
            if (!playerStats.invSwords[i])
            {
                ((UnityEngine.Component)((UnityEngine.Component)swordDisplay.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition("Sword", (i + 1))))).gameObject.SetActiveRecursively(false);
            }
        }
        SetButtons(playerStats.equippedSwordNum, swordDisplay);
        yield return null;
        ((OuyaControllerSetup)((UnityEngine.Component)((UnityEngine.Component)this).transform.parent).gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
    }
    public virtual System.Collections.IEnumerator ActivateArmorsDisplay()
    {
        swordDisplay.SetActiveRecursively(false);
        armorDisplay.SetActiveRecursively(true);
        for (int i = 0; i < 10; i++)
        {
            if (!playerStats.invArmors[i])
            {
                ((UnityEngine.Component)((UnityEngine.Component)armorDisplay.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition("Armor", i)))).gameObject.SetActiveRecursively(false);
            }
        }
        SetButtons(playerStats.equippedArmorNum, armorDisplay);
        yield return null;
        ((OuyaControllerSetup)((UnityEngine.Component)((UnityEngine.Component)this).transform.parent).gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
    }
    public virtual void SetButtons(int pressedBtnNum, UnityEngine.GameObject btnType)
    {
        {
            System.Collections.IEnumerator enumerator0 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(btnType.transform);
            while (enumerator0.MoveNext())
            {
                UnityEngine.Transform eachChild = (UnityEngine.Transform)enumerator0.Current;
                ((SpriteTouchButton)((UnityEngine.Component)eachChild).gameObject.GetComponent(typeof(SpriteTouchButton))).defaultAlpha = 0.4f;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator0, eachChild);
                ((SpriteTouchButton)((UnityEngine.Component)eachChild).gameObject.GetComponent(typeof(SpriteTouchButton))).pressedAlpha = 1;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator0, eachChild);
                ((SpriteTouchButton)((UnityEngine.Component)eachChild).gameObject.GetComponent(typeof(SpriteTouchButton))).isTapOnlyButton = false;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator0, eachChild);
            }
        }
        string name = ((UnityEngine.Object)btnType).name.Substring(0, 5);
        int offset = 1;
        if (name.Equals("Armor"))
        {
            if (pressedBtnNum < 0)
            {
                return;
            }
            offset = 0;
        }
        SpriteTouchButton curBtn = (SpriteTouchButton)((UnityEngine.Component)btnType.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(name, pressedBtnNum + offset))).GetComponent(typeof(SpriteTouchButton));
        curBtn.defaultAlpha = 1;
        curBtn.pressedAlpha = 1;
        curBtn.isTapOnlyButton = true;
        statPreview.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(playerStats.ATK, "\n"), playerStats.DEF), "\n"), playerStats.CHR);
    }
    public virtual void Main()
    {
    }
}
