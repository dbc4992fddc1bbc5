/*
 * Builds a ghost rotation that starts at (-90, 0, 0). Each `rotateGhost` call adds horizontal
 * mouse movement, scaled by `rotationMultiplier`, to its Y angle and returns the accumulated Euler
 * angles.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class GhostControl : MonoBehaviour
{
    public Vector3 newGhostRotation;
    public float rotationMultiplier;
    public FirstPersonController FirstPersonController;

    // Use this for initialization
    void Start ()
	{
        FirstPersonController = FindObjectOfType<FirstPersonController>();
        newGhostRotation = new Vector3(-90.0f, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
      
	}

    public Vector3 rotateGhost()
    {
        // Disabled on every call; this class never re-enables it.
        FirstPersonController.enabled = false;

        float offset = Input.GetAxis("Mouse X") * rotationMultiplier;

        newGhostRotation.y += offset;

        return newGhostRotation;
    }
}
