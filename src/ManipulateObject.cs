/*
 * While its enabled field is set, a left click casts a 5-unit ray along this object's forward axis
 * and grabs the Rigidbody of a hit tagged "physicsObject". Holding the button then turns that
 * object about its local Y axis with horizontal mouse movement.
 */
using UnityEngine;

public class ManipulateObject : MonoBehaviour {
	public bool enabled;
	private Vector3 currentMousePos;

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
				// The turn is ten degrees per unit of Mouse X, subtracted, so an axis value of 0.3
				// turns the object by -3 degrees.
				thing.transform.localEulerAngles -= new Vector3(0, rotY * 10, 0);

			}
		}
	}
}
