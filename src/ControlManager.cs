[System.Serializable]
public class ControlManager : UnityEngine.MonoBehaviour
{
    public CharacterInputs playerInput;
    public virtual void Start()
    {
        playerInput = (CharacterInputs)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterInputs));
    }
    public virtual void SetControlsActive(bool active)
    {
        if (true == active)
        {
            ((UnityEngine.Component)this).gameObject.SetActiveRecursively(active);
        }
        ((UnityEngine.Behaviour)(EasyMobileJoystick)((UnityEngine.Component)this).GetComponentInChildren(typeof(EasyMobileJoystick))).enabled = active;
        ((UnityEngine.Behaviour)playerInput).enabled = active;
        ((UnityEngine.Behaviour)(ItemMenu)((UnityEngine.Component)this).GetComponentInChildren(typeof(ItemMenu))).enabled = active;
        if (true == active)
        {
            ((ItemMenu)((UnityEngine.Component)this).GetComponentInChildren(typeof(ItemMenu))).HideAllButtons();
        }
        if (false == active)
        {
            ((UnityEngine.Component)this).gameObject.SetActiveRecursively(active);
        }
    }
    public virtual void Main()
    {
    }
}
