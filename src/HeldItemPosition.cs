using UnityEngine;

/// <summary>
/// Holds pose values only, with no behaviour of its own.
/// </summary>
public class HeldItemPosition : MonoBehaviour {
    public Vector3 heldRotation;
    public Vector3 heldPosition;
    public Vector3 examinedPositionOffset;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
