/*
 * Keeps this object one unit above the floor under it, and reports that floor's transform to
 * SnapshotControl.
 */
using UnityEngine;

public class PlayerYPosition : MonoBehaviour {

	public SnapshotControl SnapshotControl;

	public LayerMask layerMask;
	public Transform debug_floor;
    void Start()

    {

        SnapshotControl = FindObjectOfType<SnapshotControl>();

    }
    void Update ()
	{
		RaycastHit hit;
		// For example, a hit at y = 0.4 sets y to 1.4; with no floor within 2 units, the position
		// is left alone.
		if(Physics.Raycast(transform.position, -transform.up, out hit, 2f, layerMask)) {
			Vector3 pos = transform.position;
			pos.y = hit.point.y+1;
			transform.position = pos;

			debug_floor = hit.transform;
			SnapshotControl.floor = hit.transform;
		}
		
	}
}
