/*
 * Hides the cursor and locks it to the window center once at startup.
 */
using UnityEngine;

public class MouseInit : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
    }
}
