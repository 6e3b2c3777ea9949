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
        ((exSpriteFont)((UnityEngine.Component)this).GetComponent(typeof(exSpriteFont))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(playerStats.gold, "g");
    }
    public virtual void Main()
    {
    }
}
