using UnityEngine;

public class NetPFXPosition : MonoBehaviour {
    public Transform netPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Follows the target's position only; its rotation is not copied.
        this.transform.position = netPosition.transform.position; 
	}
}
