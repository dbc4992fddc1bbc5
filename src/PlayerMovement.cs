/*
 * Stops walking and swaps mouse-look sensitivity while any of six control flags is set, and
 * restores the defaults when none are. Because it writes to the FirstPersonController every frame,
 * speed or sensitivity set on it elsewhere is overwritten.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public float defaultWalkSpeed;
	public float defaultCameraSensitivity;

	public bool _throttleActive;
	public float _throttleSensitivity;

	public bool _journalActive;
	public float _journalSensitivity;

	public bool _wheelActive;
	public float _wheelSensitivity;

	public bool _winchLeverActive;
	public float _winchLeverSensitivity;

	public bool _netHandleActive;
	public float _netHandleSensitivity;

	public bool _anchorHandleActive;
	public float _anchorLeverSensitivity;

	UnityStandardAssets.Characters.FirstPerson.FirstPersonController FirstPersonController;

	void Start () {
		// Takes the first FirstPersonController found in the scene.
		FirstPersonController = FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
	}


	void Update () {
		// When several flags are true, the last matching branch wins.
		if(_throttleActive  ||  _journalActive  ||  _wheelActive  ||  _winchLeverActive  ||  _netHandleActive  ||  _anchorHandleActive ) {
			FirstPersonController.m_WalkSpeed = 0f;

			if(_throttleActive) {
				FirstPersonController.cameraSensitivity = _throttleSensitivity;
			}

			if(_journalActive) {
				FirstPersonController.cameraSensitivity = _journalSensitivity;
			}

			if(_wheelActive) {
				FirstPersonController.cameraSensitivity = _wheelSensitivity;
			}

			if(_winchLeverActive) {
				FirstPersonController.cameraSensitivity = _winchLeverSensitivity;
			}

			if(_netHandleActive) {
				FirstPersonController.cameraSensitivity = _netHandleSensitivity;
			}

			if(_anchorHandleActive) {
				FirstPersonController.cameraSensitivity = _anchorLeverSensitivity;
			}

		}
		else {
			FirstPersonController.m_WalkSpeed = defaultWalkSpeed;
			FirstPersonController.cameraSensitivity = defaultCameraSensitivity;
		} 
	}
}
