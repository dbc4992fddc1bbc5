using UnityEngine;

public class HeadCollider : MonoBehaviour {
    
	// Use this for initialization
	void Start () 
    {
	}

    void Update()
    {
        // Sets the world rotation to zero every frame, so the collider stays upright however its
        // parent turns.
        transform.eulerAngles = new Vector3(0, 0, 0);
    }
}
