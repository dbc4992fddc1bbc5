/*
 * Receives animation events from the net rig, playing water splash sounds and the drip loop and
 * particles. It also writes state back into NetControl: Event_NetExtended ends a drop by marking
 * the net extended and stopping the winch. Event_NetRetracted ends a raise by clearing netDropped,
 * stopping the winch and lowering the arm handle so the handle can be used again.
 */
using UnityEngine;

public class NetEvents : MonoBehaviour {

	public FMODAsset enterWater;
	public FMODAsset exitWater;
	public GameObject net;
	public NetControl netControl;
	public ParticleSystem netDrip;
	public FMODAsset NetDrippingAsset;
	/// <summary>
	/// The drip loop event, moved to the net's position each frame; it starts when the net leaves
	/// the water and fades out when the net enters it.
	/// </summary>
	public FMOD.Studio.EventInstance NetDripping;

	void Start () {
		NetDripping = FMOD_StudioSystem.instance.GetEvent (NetDrippingAsset);	
	}

	void Update(){
		FMOD.Studio.ATTRIBUTES_3D attributes = FMOD.Studio.UnityUtil.to3DAttributes (net.transform.position);
		if (NetDripping != null) {
			NetDripping.set3DAttributes (attributes);
		}
	}

	// Called with Animation
	public void Event_NetEmergesFromWater () {
		Debug.Log ("Event_NetEmergesFromWater");
		FMOD_StudioSystem.instance.PlayOneShot (exitWater, net.transform.position);
		NetDripping.start ();
		// Stop then Play restarts the drip particles from the beginning rather than continuing the
		// current run.
		netDrip.Stop ();
		netDrip.Play ();
	}

	public void Event_NetEntersWater () {
		FMOD_StudioSystem.instance.PlayOneShot (enterWater, net.transform.position);
		NetDripping.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
	}

	public void Event_NetExtended () {
		Debug.Log ("The Net Is Extended");
		netControl.NetExtended = true;
		netControl.NetRetracted = false;
		// Zeroing the speed stops both the drum spin and the rope slide in NetControl.Update.
		netControl.WinchRotateSpeed = 0f;
	}

	public void Event_NetRetracted () {
		Debug.Log ("The net is retracted");
		netControl.NetExtended = false;
		netControl.NetRetracted = true;
		netControl.netDropped = false;
		netControl.WinchRotateSpeed = 0f;
		netControl.NetArmPoleHandleLower ();
	}

	public void Event_ResetParticles () {
		Debug.Log ("Reset Net Particles");
		netDrip.Stop ();
		netDrip.Play ();
	}

	void OnDestroy () {
		if (NetDripping != null) {
			NetDripping.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			NetDripping.release ();
		}
	}

}
