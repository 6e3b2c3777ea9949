/// <summary>
/// Sizes the heart bar every frame from the player's CharacterStats: the sprite on this object
/// shows current HP and meterBackground shows max HP.
/// </summary>
[System.Serializable]
public class HeartMeter : UnityEngine.MonoBehaviour
{
    private exSprite spriteComponent;
    public exSprite meterBackground;
    private CharacterStats playerStats;
    public virtual void Start()
    {
        playerStats = (CharacterStats)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
        spriteComponent = (exSprite)gameObject.GetComponent(typeof(exSprite));
    }
    public virtual void Update()
    {
        float heartValue = playerStats.heartValue;
        // Each heartValue of HP is 16 units wide, so HP 30 with heartValue 10 gives a width of 48;
        // Max keeps negative HP at zero width.
        spriteComponent.width = UnityEngine.Mathf.Max(playerStats.GetHP() / heartValue * 16, 0f);
        meterBackground.width = playerStats.GetMaxHP() / heartValue * 16;
    }
    public virtual void Main()
    {
    }
}
