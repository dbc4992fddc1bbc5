using UnityEngine;

public class DirtSphere : MonoBehaviour
{
    private Vector3 angle;
	// Use this for initialization
	void Start ()
    {
        angle = gameObject.transform.eulerAngles;

    }

    // Update is called once per frame
    void Update()
    {
        // Restores the starting world rotation every frame, cancelling any rotation the parent
        // passes down.
        this.gameObject.transform.eulerAngles = angle;
    }
}
