/// <summary>
/// Switches the on-screen control pad and the player's input on or off together. This covers the
/// joystick, the CharacterInputs found by the Player tag at Start, and the item menu.
/// </summary>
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
        // Activating first lets GetComponentInChildren find the joystick and the menu, since it
        // skips inactive objects.
        if (active)
        {
            gameObject.SetActiveRecursively(active);
        }
        ((EasyMobileJoystick)GetComponentInChildren(typeof(EasyMobileJoystick))).enabled = active;
        playerInput.enabled = active;
        ((ItemMenu)GetComponentInChildren(typeof(ItemMenu))).enabled = active;
        if (active)
        {
            ((ItemMenu)GetComponentInChildren(typeof(ItemMenu))).HideAllButtons();
        }
        // Deactivation waits until the components are disabled, so the lookups above can still
        // find them.
        if (!active)
        {
            gameObject.SetActiveRecursively(active);
        }
    }
    public virtual void Main()
    {
    }
}
