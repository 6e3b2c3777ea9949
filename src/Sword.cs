/// <summary>
/// Data component holding a sword's ATK, CHR and price; SetSwordTag replaces its GameObject's tag.
/// </summary>
[System.Serializable]
public class Sword : UnityEngine.MonoBehaviour
{
    public int ATK;
    public int CHR;
    public int price;
    public virtual void Start()
    {
    }
    public virtual void SetSwordTag(string tag)
    {
        gameObject.tag = tag;
    }
    public virtual void Main()
    {
    }
}
