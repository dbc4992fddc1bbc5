/*
 * When enabled is set, a left click fires a 5-unit ray forward from this transform and keeps the
 * Rigidbody of a "physicsObject" hit. Dragging then spins it around its local Y axis, and
 * releasing the button drops it.
 */
using UnityEngine;

public class ManipulateRigidbody : MonoBehaviour {
	public bool enabled;
	
	private float startTime;
	
	public Vector3 d_mouseHeading;
	public Rigidbody thing;
	public Vector3 thingPoint;
	public Vector3 thingWorldPoint;
	public bool d_dragging = false;
	public Vector3 heading;
	public Vector3 minRot;
	public Vector3 maxRot;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if(enabled)
		{
			RaycastHit hit;
			
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(transform.position, transform.forward, out hit, 5))
			{
				if(hit.transform.tag =="physicsObject")
				{
					// A hit without a Rigidbody leaves thing null, so nothing turns.
					thing = hit.rigidbody;
					thingPoint = hit.normal;
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				thing = null;
				d_dragging = false;
			}
			
			if(Input.GetMouseButton(0) && thing != null)
			{
				
				
				float rotY = Input.GetAxis("Mouse X");
				print(Input.GetAxis("Mouse X"));
				thing.transform.localEulerAngles -= new Vector3(0, rotY * 10, 0);
				

			}
		}
	}
}
