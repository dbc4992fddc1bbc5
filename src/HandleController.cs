/*
 * Subscribes to the toggle event of every ToggleUseItem and forwards each toggle to the Player's
 * FirstPersonController.HandleUseage.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class HandleController : MonoBehaviour 
{
    FirstPersonController _controller;

    // Use this for initialization
    void Start()
    {
        _controller = GameObject.Find("Player").GetComponent<FirstPersonController>();

        // Without a controller on "Player", no listeners are added at all.
        if (!_controller)
            return;

        AddEventListenersForHandles();
    }

    // attach event listener to all handle toggles
    void AddEventListenersForHandles()
    {
        // Only items that exist when Start runs are subscribed; any created later get no listener.
        ToggleUseItem[] toggleItems = FindObjectsOfType<ToggleUseItem>();

        foreach (ToggleUseItem item in toggleItems)
        {
            Debug.Log("<color=orange> Add Listeners for " + item + " </color>");
            item.ItemToggleEvent += new ToggleUseItem.ItemToggleEventHandler(HandleItemToggleEvent);
        }
    }

    void HandleItemToggleEvent(bool toggle)
    {
        _controller.HandleUseage(toggle);
    }
}
