/*
 * Hides this object's Renderer once at start; Update does nothing.
 */
using UnityEngine;


public class DisableRendererOnStart : MonoBehaviour 
{
    void Start()
    {
        gameObject.GetComponent<Renderer>().enabled = false;
    }

    void Update()
    {

    }
}
