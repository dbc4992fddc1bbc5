/*
 * At start, launches three independent iTween RotateBy tweens on this object, one per axis. Each
 * axis gets its own amount and speed from the public fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirtSphereRotate : MonoBehaviour 
{
    public float x;
    public float y;
    public float z;
    public float xspeed;
    public float yspeed;
    public float zspeed;
	// Use this for initialization
	void Start ()
    {
        iTween.RotateBy(gameObject, iTween.Hash("x", x, "speed", xspeed)); 
        iTween.RotateBy(gameObject, iTween.Hash("y", y, "speed", yspeed));
        iTween.RotateBy(gameObject, iTween.Hash("z", z, "speed", zspeed));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
