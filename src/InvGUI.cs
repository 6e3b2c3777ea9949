/// <summary>
/// Equipment screen that pauses play while it is open. Start finds the player stats and the control
/// pad and hides the screen. Init nearly stops scaled time, disables the controls, shows the screen
/// and starts WaitForReady, which after half a real second sets isReady so that Update begins
/// reading buttons. Update switches between the sword and armor lists and equips the tapped item
/// through CharacterStats. SetButtons then highlights the equipped item, and exiting restores the
/// controls, the controller state and the time scale.
/// </summary>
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
    /// <summary>
    /// Gates Update so that taps are ignored until WaitForReady has finished, and again after exit.
    /// </summary>
    private bool isReady;
    private CharacterStats playerStats;
    private UnityEngine.GameObject controlPad;
    public virtual void Start()
    {
        playerStats = (CharacterStats)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
        controlPad = UnityEngine.GameObject.Find("ControlPad");
        gameObject.SetActiveRecursively(false);
    }
    public virtual void Init()
    {
        // Init needs Start to have run first, because controlPad is set there. A time scale of
        // 0.001 leaves scaled time crawling rather than stopped.
        UnityEngine.Time.timeScale = 0.001f;
        ((ControlManager)controlPad.GetComponent(typeof(ControlManager))).SetControlsActive(false);
        gameObject.SetActiveRecursively(true);
        StartCoroutine_Auto(WaitForReady());
    }
    public virtual System.Collections.IEnumerator WaitForReady()
    {
        float storedZ = gameObject.transform.position.z;
        UnityEngine.Vector3 hiddenPosition = gameObject.transform.position;
        // Pushes the screen far along z for one frame, then restores its stored depth before
        // showing the swords.
        hiddenPosition.z = -1000000;
        gameObject.transform.position = hiddenPosition;
        yield return null;
        UnityEngine.Vector3 restoredPosition = gameObject.transform.position;
        restoredPosition.z = storedZ;
        gameObject.transform.position = restoredPosition;
        StartCoroutine_Auto(ActivateSwordsDisplay());
        // Waits on realtimeSinceStartup rather than WaitForSeconds, because scaled time barely
        // advances at a time scale of 0.001.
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
            ((OuyaControllerSetup)transform.parent.gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Game);
            ((ControlManager)controlPad.GetComponent(typeof(ControlManager))).SetControlsActive(true);
            gameObject.SetActiveRecursively(false);
            UnityEngine.Time.timeScale = 1;
            // Cleared so that the next Init again waits for WaitForReady before accepting input.
            isReady = false;
        }
        if (defaultSwordBtn.CheckTouches())
        {
            // Index -1 selects the default sword; SetButtons then looks up the child named Sword0.
            playerStats.EquipSword(-1);
            SetButtons(playerStats.equippedSwordNum, swordDisplay);
        }
        // Sword buttons are named Sword1 to Sword10 for indices 0 to 9, while the armor buttons
        // below are named Armor0 to Armor9.
        for (int i = 0; i < 10; i++)
        {
            SpriteTouchButton btn = (SpriteTouchButton)swordDisplay.transform.FindChild("Sword" + (i + 1)).GetComponent(typeof(SpriteTouchButton));
            // active is false for unowned items hidden by the display methods and for every button
            // in the list not being shown, so those buttons are skipped.
            if (btn.active && btn.CheckTouches())
            {
                playerStats.EquipSword(i);
                SetButtons(playerStats.equippedSwordNum, swordDisplay);
            }
        }
        for (int i = 0; i < 10; i++)
        {
            SpriteTouchButton btn = (SpriteTouchButton)armorDisplay.transform.FindChild("Armor" + i).GetComponent(typeof(SpriteTouchButton));
            if (btn.active && btn.CheckTouches())
            {
                playerStats.EquipArmor(i);
                SetButtons(playerStats.equippedArmorNum, armorDisplay);
            }
        }
    }
    /// <summary>
    /// Shows the sword list, hides swords not in invSwords and highlights the equipped one, then
    /// one frame later puts the controller in Menu state.
    /// </summary>
    public virtual System.Collections.IEnumerator ActivateSwordsDisplay()
    {
        armorDisplay.SetActiveRecursively(false);
        swordDisplay.SetActiveRecursively(true);
        for (int i = 0; i < 10; i++)
        {
            if (!playerStats.invSwords[i])
            {
                swordDisplay.transform.FindChild("Sword" + (i + 1)).gameObject.SetActiveRecursively(false);
            }
        }
        SetButtons(playerStats.equippedSwordNum, swordDisplay);
        yield return null;
        ((OuyaControllerSetup)transform.parent.gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
    }
    public virtual System.Collections.IEnumerator ActivateArmorsDisplay()
    {
        swordDisplay.SetActiveRecursively(false);
        armorDisplay.SetActiveRecursively(true);
        for (int i = 0; i < 10; i++)
        {
            if (!playerStats.invArmors[i])
            {
                armorDisplay.transform.FindChild("Armor" + i).gameObject.SetActiveRecursively(false);
            }
        }
        SetButtons(playerStats.equippedArmorNum, armorDisplay);
        yield return null;
        ((OuyaControllerSetup)transform.parent.gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
    }
    /// <summary>
    /// Dims every child button to alpha 0.4 as a normal button. It then makes the equipped button
    /// fully opaque and tap-only, and refreshes the ATK, DEF and CHR preview.
    /// </summary>
    public virtual void SetButtons(int pressedBtnNum, UnityEngine.GameObject btnType)
    {
        foreach (UnityEngine.Transform eachChild in btnType.transform)
        {
            ((SpriteTouchButton)eachChild.gameObject.GetComponent(typeof(SpriteTouchButton))).defaultAlpha = 0.4f;
            ((SpriteTouchButton)eachChild.gameObject.GetComponent(typeof(SpriteTouchButton))).pressedAlpha = 1;
            ((SpriteTouchButton)eachChild.gameObject.GetComponent(typeof(SpriteTouchButton))).isTapOnlyButton = false;
        }
        // The list object's name must start with "Sword" or "Armor", because those five letters
        // build the child name.
        string name = btnType.name.Substring(0, 5);
        int offset = 1;
        if (name.Equals("Armor"))
        {
            // With no armor equipped the method returns here, leaving every armor dim and the stat
            // preview unchanged.
            if (pressedBtnNum < 0)
            {
                return;
            }
            offset = 0;
        }
        // For example, equipped sword 3 gives Sword4, while equipped armor 3 gives Armor3.
        SpriteTouchButton curBtn = (SpriteTouchButton)btnType.transform.FindChild(name + (pressedBtnNum + offset)).GetComponent(typeof(SpriteTouchButton));
        curBtn.defaultAlpha = 1;
        curBtn.pressedAlpha = 1;
        curBtn.isTapOnlyButton = true;
        statPreview.text = playerStats.ATK + "\n" + playerStats.DEF + "\n" + playerStats.CHR;
    }
    public virtual void Main()
    {
    }
}
