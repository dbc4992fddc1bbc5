/*
 * Plays a positioned impact sound on collisions, passing the collision speed to the event as
 * "col_vel", with at most one sound per timeBetweenSounds seconds.
 */
using UnityEngine;

public class ItemSound : MonoBehaviour {

	FMOD.Studio.EventInstance impact;
	FMOD.Studio.ParameterInstance col_vel;
	public FMODAsset fmodAsset;

	public float timeSinceSound = 0;
	public float timeBetweenSounds = 0.5f;

	void Start () {
		
	}

	void Update () {
		// The counter stops once it passes the gap; at 60 fps, 0.49 plus about 0.017 gives 0.507,
		// which clears the 0.5 s test in OnCollisionEnter.
		if(timeSinceSound < timeBetweenSounds)
		{
			timeSinceSound += Time.deltaTime;
		}
	}


	void OnCollisionEnter (Collision collision) {

		// Because the counter starts at 0, impacts in the first half second are silent, and each
		// sound played resets the wait.
		if(timeSinceSound > timeBetweenSounds)
		{
			impact = FMOD_StudioSystem.instance.GetEvent(fmodAsset);
			impact.getParameter("col_vel", out col_vel);
			float relativeVelocity = collision.relativeVelocity.magnitude;
			col_vel.setValue(relativeVelocity);
		
			FMOD.Studio.ATTRIBUTES_3D attributes = FMOD.Studio.UnityUtil.to3DAttributes(transform.position);
			impact.set3DAttributes(attributes);
			
			impact.start();
			// Released now, the instance is freed once its sound ends.
			impact.release();

			timeSinceSound = 0;
		}
	}

	void OnDisable()
	{
		if (impact != null)
		{
		impact.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		impact.release();
		}

	}
}
