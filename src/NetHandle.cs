/*
 * Lets the player drag the handle with the mouse to swing the net arm pole, storing the swing as
 * netPosition in the range 0–90. NetControl reads netPosition to decide when the net may drop,
 * rise or open. A grab needs a left click on this object within 3 units, an empty hand and a net
 * that is not dropped; releasing the button lets go. While held, dragTimer rises toward 1 over a
 * second and then falls back, and it drives the handle sound's speed parameter.
 */
using UnityEngine;

public class NetHandle : ToggleUseItem {

   NetControl NetControl;
   GameObject netArmPole;
   /// <summary>
   /// Runs from 0 at rest to 90 fully swung; NetControl needs it under 2 to drop or raise and over
   /// 50 to open.
   /// </summary>
   public float netPosition;
   private bool _bActive = false;
   PlayerMovement PlayerMovement;
   PlayerInteraction PlayerInteraction;

	public FMODAsset netHandleAsset;
	FMOD.Studio.EventInstance netHandleInstance;
	FMOD.Studio.ParameterInstance prm_speed;

   public float currentPos;
   public float previousPos;
   public float moveSpeed;

   public float dragTimer = 0f;
   public float pullStrengh = 1f;

   void Start()
   {
      NetControl = FindObjectOfType<NetControl>();
      netArmPole = GameObject.Find("NetArmPole");
      PlayerMovement = FindObjectOfType<PlayerMovement>();
      PlayerInteraction = FindObjectOfType<PlayerInteraction>();

		netHandleInstance = FMOD_StudioSystem.instance.GetEvent( netHandleAsset );
		netHandleInstance.getParameter("prm_Speed", out prm_speed);

		// The event starts only if the speed parameter is found; otherwise Start returns with the
		// sound never started.
		if (netHandleInstance.getParameter("prm_Speed", out prm_speed) != FMOD.RESULT.OK)
		{
			Debug.LogError("parameter not found");
			return;
		}

		netHandleInstance.start();

   }

   void Update() {

		Sound ();

      if (_bActive) {

			// Holding for half a second gives 0.5, and the value is clamped at 1 after one second.
			dragTimer += Time.deltaTime;
			dragTimer = Mathf.Clamp (dragTimer, 0, 1);

			// While dragging, the sound sits at the arm pole, overriding the handle position that
			// Sound set earlier this frame.
			FMOD.Studio.ATTRIBUTES_3D attributes = FMOD.Studio.UnityUtil.to3DAttributes (netArmPole.transform.position);
			netHandleInstance.set3DAttributes (attributes);

			// The horizontal mouse delta scaled by pullStrengh moves netPosition and rotates the
			// pole by the opposite amount about its forward axis.
			float mouseX = Input.GetAxis ("Mouse X") * pullStrengh;

         if (mouseX > 0f && netPosition < 90f) {
            netPosition += mouseX;
            netArmPole.transform.Rotate(Vector3.forward, -mouseX);
         } else if (mouseX < 0f && netPosition > 0f) {
            netPosition += mouseX;
            netArmPole.transform.Rotate(Vector3.forward, -mouseX);
         }

      } else {

			dragTimer -= Time.deltaTime;
			dragTimer = Mathf.Clamp (dragTimer, 0, 1);
      }

      // A move can overshoot by up to one frame's delta: 89 plus 2 gives 91, which is clamped to
      // 90, and the pole snaps to -90 degrees.
      if (netPosition > 90f) {
         netPosition = 90;
         netArmPole.transform.localEulerAngles = new Vector3(0f,0f,-90f);
      }

      if (netPosition < 0f) {
         netArmPole.transform.localEulerAngles = new Vector3(0f,0f,0f);
         netPosition = 0f;
      }

      // Grabbing starts only on the frame the button goes down, with the net not dropped and
      // nothing held.
      if (Input.GetMouseButtonDown(0) && !_bActive) {
         if (!NetControl.netDropped) {
            // Check we're not trying to use the handle when there's an item in the way
            if (PlayerInteraction.heldItem == null) {

               if (!Camera.main) {
                  return;
               }

               RaycastHit hit;
               Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
               if (Physics.Raycast(ray, out hit, 3.0f)) {
                  if (hit.transform == transform) {
                     _bActive = true;
                     FireToggleHandleEvent(true);
                     PlayerMovement._netHandleActive = true;
                  }
               }
            }
         }
      }

      // Letting go of the button ends the drag and clears the player-movement flag set on grab.
      if ( _bActive && (!Input.GetMouseButton(0))) {
         _bActive = false;
         FireToggleHandleEvent(false);
         PlayerMovement._netHandleActive = false;
      }
   }

	void Sound() {
		// Runs every frame, so the speed parameter follows dragTimer as it decays after release.
		prm_speed.setValue (dragTimer);

		FMOD.Studio.ATTRIBUTES_3D attributes = FMOD.Studio.UnityUtil.to3DAttributes (transform.position);
		netHandleInstance.set3DAttributes (attributes);
	}

	void OnDestroy() {
		if (netHandleInstance != null) {
			netHandleInstance.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			netHandleInstance.release ();
		}
	}
}
