using UnityEngine;

/// <summary>
/// Base of the handles and levers the player drags; tells its listeners when a drag starts and ends.
/// </summary>
public class ToggleUseItem : MonoBehaviour
{
    public delegate void ItemToggleEventHandler(bool toggle);

    public event ItemToggleEventHandler ItemToggleEvent;

    protected void FireToggleHandleEvent(bool toggle)
    {
        if (ItemToggleEvent != null)
        {
            ItemToggleEvent(toggle);
        }
    }
}
