/// <summary>
/// Plain data component holding one armor's DEF, CHR and price values; its methods are empty.
/// </summary>
[System.Serializable]
public class Armor : UnityEngine.MonoBehaviour
{
    public int DEF;
    public int CHR;
    public int price;
    public virtual void Start()
    {
    }
    public virtual void Main()
    {
    }
}
