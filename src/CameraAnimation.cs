using UnityEngine;

public class CameraAnimation : MonoBehaviour {

    public Transform RockingCube;

    Quaternion NewRotation;

    public float RockingMultiplier;

    public Vector3 VCubeRotation;
    public Quaternion QCubeRotation;
    
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        VCubeRotation = RockingCube.transform.eulerAngles;
        QCubeRotation = Quaternion.Euler(VCubeRotation);
        // Adds the cube's world angles to this object's local angles component by component,
        // instead of multiplying quaternions.
        transform.rotation = Quaternion.Euler(VCubeRotation + transform.localEulerAngles);
    }
}
