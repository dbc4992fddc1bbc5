/*
 * Eases the player camera lower when an object named "Player" enters this trigger, then back up
 * when it leaves.
 */
using UnityEngine;

public class BerthDoor : MonoBehaviour {

    public GameObject player;
    public GameObject playerCamera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider other)
    {
        if(other.transform.name == "Player")
        {

        }
    }

    void OnTriggerEnter(Collider other)
    {
        Vector3 cameraHeight = new Vector3(0, 1.8f, 0);

        if (other.transform.name == "Player")
        {
            // With isLocal set, the position is relative to the camera's parent; x and z are also
            // driven to 0. The camera lowers to 1.8 in 0.6 s.
            iTween.MoveTo(playerCamera, iTween.Hash("position", cameraHeight, "time", .6f, "isLocal", true, "easeType", "easeInOutSine"));
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Player")
        {
            Vector3 cameraHeight = new Vector3(0, 2.1f, 0);
            // The camera rises back to 2.1 more slowly, in 0.9 s.
            iTween.MoveTo(playerCamera, iTween.Hash("position", cameraHeight, "time", .9f, "isLocal", true, "easeType", "easeInOutSine"));
        }
    }

}
