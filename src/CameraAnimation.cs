using UnityEngine;

public class CameraAnimation : MonoBehaviour {

    public Transform RockingCube;

    Quaternion NewRotation;

    public float RockingMultiplier;

    public Vector3 VCubeRotation;
    public Quaternion QCubeRotation;

    Vector3 StartAngles;
    
	// Use this for initialization
	void Start ()
    {
        StartAngles = transform.localEulerAngles;
    }
	
	// Update is called once per frame
	void Update ()
    {
        VCubeRotation = RockingCube.transform.eulerAngles;
        QCubeRotation = Quaternion.Euler(VCubeRotation);
        // Adds the cube's world angles to this object's starting local angles component by
        // component, instead of multiplying quaternions.
        transform.rotation = Quaternion.Euler(VCubeRotation + StartAngles);
    }
}
