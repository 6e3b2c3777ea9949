/// <summary>
/// Each frame writes the player's gold with a "g" suffix into the sibling exSpriteFont, using the
/// CharacterStats found by the Player tag at Start.
/// </summary>
[System.Serializable]
public class GoldCounter : UnityEngine.MonoBehaviour
{
    private CharacterStats playerStats;
    public virtual void Start()
    {
        playerStats = (CharacterStats)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterStats));
    }
    public virtual void Update()
    {
        ((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = playerStats.gold + "g";
    }
    public virtual void Main()
    {
    }
}
