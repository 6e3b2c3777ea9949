/// <summary>
/// Runs the inn screen. Start disables player input and the control pad, switches the controller to
/// Menu state and shows the CHR-discounted price. Update reads the stay and exit buttons and the Z
/// and Escape keys. Staying charges gold and runs FadeToBlack, which heals in steps behind a fade;
/// too little gold flashes the price instead, and full HP blinks the hearts. Exiting re-enables
/// input, shows the Loading sprite and loads the player's last scene.
/// </summary>
[System.Serializable]
public class InnGUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip clipHeal;
    private UnityEngine.AudioSource audioHeal;
    public exSpriteFont price;
    public SpriteTouchButton stayBtn;
    public SpriteTouchButton exitBtn;
    public exSprite fadeToBlack;
    private CharacterStats playerStats;
    private int innNum;
    private UnityEngine.GameObject controlGUI;
    /// <summary>
    /// Base price per inn level; the price shown and charged is innNum times this value, then
    /// discounted by GetAdjustedPrice.
    /// </summary>
    private int innPriceMulti = 15;
    /// <summary>
    /// Set while FadeToBlack runs, so further stay presses are ignored until the fade has finished.
    /// </summary>
    private bool healing;
    public virtual UnityEngine.AudioSource AddAudio(UnityEngine.AudioClip clip, bool loop, bool playAwake, float vol)
    {
        UnityEngine.AudioSource newAudio = (UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }
    public virtual void Awake()
    {
        audioHeal = AddAudio(clipHeal, false, false, 1f);
    }
    public virtual void Start()
    {
        playerStats = (CharacterStats)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
        ((CharacterInputs)playerStats.gameObject.GetComponent(typeof(CharacterInputs))).SetActiveRecursively(false);
        // Inn levels count from one, so shopInnNum 1 gives innNum 2 and a base price of 30.
        innNum = playerStats.shopInnNum + 1;
        price.text = GetAdjustedPrice(innNum * innPriceMulti) + "g";
        controlGUI = UnityEngine.GameObject.Find("ControlPad");
        ((ControlManager)controlGUI.GetComponent(typeof(ControlManager))).SetControlsActive(false);
        ((OuyaControllerSetup)controlGUI.transform.parent.gameObject.GetComponent(typeof(OuyaControllerSetup))).SetState(enControllerState.Menu);
    }
    public virtual void Update()
    {
        if ((stayBtn.CheckTouches() || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Z)) && !healing)
        {
            if (playerStats.HP < playerStats.MaxHP)
            {
                if (playerStats.gold >= GetAdjustedPrice(innNum * innPriceMulti))
                {
                    // Gold is deducted once, before the heal starts, even though the healing
                    // itself is spread over the coroutine.
                    playerStats.gold = playerStats.gold - GetAdjustedPrice(innNum * innPriceMulti);
                    StartCoroutine_Auto(FadeToBlack());
                }
                else
                {
                    StartCoroutine_Auto(HighlightText(price));
                }
            }
            else
            {
                // At full HP nothing is charged; the hearts blink instead.
                StartCoroutine_Auto(BlinkHearts());
            }
        }
        if (exitBtn.CheckTouches() || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            ((CharacterInputs)playerStats.gameObject.GetComponent(typeof(CharacterInputs))).SetActiveRecursively(true);
            ((exSprite)UnityEngine.GameObject.Find("Loading").GetComponent(typeof(exSprite))).enabled = true;
            UnityEngine.Application.LoadLevel(playerStats.lastScene);
        }
    }
    public virtual System.Collections.IEnumerator FadeToBlack()
    {
        healing = true;
        fadeToBlack.color = UnityEngine.Color.clear;
        float i = 0;
        // i climbs from 0 in steps of 0.1, so this loop runs about ten times, 0.2 s apart. Each
        // pass restarts the heal sound, darkens the overlay and heals.
        while (i <= 1f)
        {
            audioHeal.Play();
            fadeToBlack.color = UnityEngine.Color.Lerp(UnityEngine.Color.clear, UnityEngine.Color.black, i);
            // Each pass adds 10% of MaxHP, rounded and capped at MaxHP; MaxHP 50 adds 5 per pass,
            // so one stay restores roughly full HP.
            playerStats.HP = playerStats.HP + UnityEngine.Mathf.RoundToInt(playerStats.MaxHP * 0.1f);
            if (playerStats.HP > playerStats.MaxHP)
            {
                playerStats.HP = playerStats.MaxHP;
            }
            yield return new UnityEngine.WaitForSeconds(0.2f);
            i += 0.1f;
        }
        fadeToBlack.color = UnityEngine.Color.black;
        // Holds full black for one second, then fades back out over about one second in 0.1 s
        // steps.
        yield return new UnityEngine.WaitForSeconds(1);
        i = 0;
        while (i <= 1f)
        {
            fadeToBlack.color = UnityEngine.Color.Lerp(UnityEngine.Color.black, UnityEngine.Color.clear, i);
            yield return new UnityEngine.WaitForSeconds(0.1f);
            i += 0.1f;
        }
        fadeToBlack.color = UnityEngine.Color.clear;
        healing = false;
    }
    /// <summary>
    /// Marks a text as refused: it turns the outline and top colour red, holds for a second, then
    /// eases back to a black outline and white top over about two seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator HighlightText(exSpriteFont text)
    {
        text.outlineColor = UnityEngine.Color.red;
        text.topColor = UnityEngine.Color.red;
        yield return new UnityEngine.WaitForSeconds(1);
        float i = 0;
        while (i <= 1f)
        {
            text.outlineColor = UnityEngine.Color.Lerp(UnityEngine.Color.red, UnityEngine.Color.black, i);
            text.topColor = UnityEngine.Color.Lerp(UnityEngine.Color.red, UnityEngine.Color.white, i);
            yield return new UnityEngine.WaitForSeconds(0.2f);
            i += 0.1f;
        }
        text.outlineColor = UnityEngine.Color.black;
        text.topColor = UnityEngine.Color.white;
    }
    /// <summary>
    /// Blinks the HeartsForeground sprite three times, each time fading it from white to black over
    /// about 0.2 s, then resets it to white.
    /// </summary>
    public virtual System.Collections.IEnumerator BlinkHearts()
    {
        exSprite heartsForeground = (exSprite)UnityEngine.GameObject.Find("HeartsForeground").GetComponent(typeof(exSprite));
        int i = 0;
        while (i < 3)
        {
            float j = 0;
            while (j <= 1f)
            {
                heartsForeground.color = UnityEngine.Color.Lerp(UnityEngine.Color.white, UnityEngine.Color.black, j);
                yield return new UnityEngine.WaitForSeconds(0.02f);
                j += 0.1f;
            }
            i++;
        }
        heartsForeground.color = UnityEngine.Color.white;
    }
    /// <summary>
    /// CHR acts as a percentage discount: price 30 with CHR 20 gives 30 × 0.8 = 24, and CHR 100
    /// gives 0.
    /// </summary>
    public virtual int GetAdjustedPrice(int price)
    {
        return UnityEngine.Mathf.RoundToInt(price * ((1 - playerStats.CHR / 100f)));
    }
    public virtual void Main()
    {
    }
}
