/*
 * Hides the Water object's renderer while a collider named "Player" is inside this trigger. It
 * shows the renderer again once that collider leaves. Update applies the flag to the renderer
 * every frame.
 */
using UnityEngine;

public class BerthColliderWaterRenderer : MonoBehaviour {

    bool playerInBerth;
    public GameObject Water;

	// Use this for initialization
	void Start () 
    {

	}

    void OnTriggerEnter(Collider other)
    {
        // Matched by exact object name, so a renamed player object is ignored.
        if (other.transform.name == "Player")
        {
            playerInBerth = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Player")
        {
            playerInBerth = false;
            Debug.Log("playerInBerth = false");
        }
    }

    // Update is called once per frame
	void Update () 
    {
        if(playerInBerth)
        {
            Water.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            Water.GetComponent<Renderer>().enabled = true;
        }
	}
}
