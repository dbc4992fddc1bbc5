/*
 * Runs the boat's net rig: swinging the arm pole, dropping and raising the net with the winch,
 * opening and closing the net bottom, and putting a random catch into the net.
 * NetHandle.netPosition gates each step. The drop and raise animations report back through
 * NetEvents, which sets NetExtended, NetRetracted, netDropped and WinchRotateSpeed on this
 * component. The catch pool is built in Start from Objects minus the items the saved found-flags
 * mark, so Start must run before LoadNet. LoadNet removes each caught item and refills the pool
 * once it is used up.
 */
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;
using Random = UnityEngine.Random;

public class NetControl : MonoBehaviour {
   /// <summary>
   /// Key of the saved bool array, where flag i records whether Objects[i] has been caught.
   /// </summary>
   private const string kSaveNetDataArrayString = "SAVE_NET_DATA";
   GameObject Boat;
   public RadioControl RadioControl;
   NetHandle NetHandle;
   ReticuleType ReticuleType;
   public GameObject NetArmPole;
   public GameObject WinchLever;
   public GameObject WinchSpoolDrum; // Gameobject that holds the wrapped wire.
   public GameObject WinchPulley1; // The upper pulley for the spooled wit, position anchor
   public GameObject WinchPulley2;
   public GameObject NetArmPulley;
   public GameObject NetBottomClosed;
   public GameObject NetBottomOpen;
   public GameObject NetHanger; // What the net attaches to on the Z axis
   GameObject NetContents;
   public GameObject ItemSpawnPoint; // Location to spawn caught objects
   public GameObject NetArmPoleHandle;
   private GameObject NetColliderLower;
   /// <summary>
   /// Full catch pool in inspector order; the saved flag array is indexed by this order, so
   /// reordering it shifts which items count as found.
   /// </summary>
   public List<GameObject> Objects = new List<GameObject>();

   public GameObject WinchRopeSpool;
   public GameObject WinchToPulleyRope;
   public GameObject WinchPingPong;
   public GameObject NetRopeMain_Start;
   /// <summary>
   /// Degrees added to the drum each frame in Update: negative while unwinding for a drop, positive
   /// while winding in, and zero once NetEvents reports the animation finished.
   /// </summary>
   public float WinchRotateSpeed = 0f;

   #region Sounds for winch

   public FMODAsset winchWindAsset;
   public FMODAsset winchUnwindAsset;
   public FMODAsset winchLeverInAsset;
   public FMODAsset winchLeverOutAsset;

   #endregion

   // Net Control Logic Bools
   bool NetOpen = false;
   public bool NetExtended = false;
   public bool NetRetracted = true;
   public bool NetLoaded = false;
   public bool NetArmPoleOut = true;
   public bool NetUp = true;
   bool NetArmPoleHandleUp = false;

   public GameObject WinchToPulley;
   public Animator winchRopeAnimator;
   public bool netDropped = false;

   public Animator netAnim;
   public AnimationClip netDrop;

	ScrollingTexture scrollingTexture;

	public Animator bellAnimator;

	private AnimationState netAnimation;

   public FMODAsset netOpenEvent;

	public FMODAsset BellEvent;
	public EventInstance BellInstance;
	public ATTRIBUTES_3D bellPosition;
	public GameObject Bell;

	public FMODAsset HandleBounce;
	public FMODAsset HandleReturn;

   public bool useDebugKeys = false; //for debugging! (loading/opening net)

   SaveDataScript _saveNetData;
   /// <summary>
   /// Items still catchable in the current cycle; LoadNet removes from it and refills it from
   /// Objects when it empties.
   /// </summary>
   private List<GameObject> _availableObjects;

   void Start() {

      // The save helper is added at runtime, so this component creates its own instance.
      _saveNetData = gameObject.AddComponent<SaveDataScript>();
      ReticuleType = GameObject.Find("IC_NetHandle").GetComponent<ReticuleType>();
      Boat = GameObject.Find("Boat");
      NetHandle = FindObjectOfType<NetHandle>();
      RadioControl = GetComponent<RadioControl>();
      NetOpen = false;
      NetRetracted = true;
		NetColliderLower = GameObject.Find ("NetColliderLower");
		// The lower collider stays off until LoadNet puts an item in the net.
		NetColliderLower.SetActive (false);
		BellInstance = FMOD_StudioSystem.instance.GetEvent(BellEvent);

      // A copy, so removals here never change Objects.
      _availableObjects = new List<GameObject>(Objects);

      // There are three cases: with no saved key a fresh all-false array is written; when the
      // saved length differs from Objects.Count the array is rewritten all-false, which drops
      // earlier progress; otherwise already-found items are taken out of the pool.
      if (!PlayerPrefs.HasKey(kSaveNetDataArrayString)) {
         Debug.Log("<color=cyan> Saving new net data </color>");
         bool[] foundObjects = new bool[Objects.Count];
         for (int i = 0; i < foundObjects.Length - 1; i++) {
            foundObjects[i] = false;
         }
         _saveNetData.SetBoolArray(kSaveNetDataArrayString, foundObjects);
      } else if (_saveNetData.GetBoolArray(kSaveNetDataArrayString).Length != Objects.Count) {
         Debug.Log("<color=cyan> Saving new net data of different length </color>");
         bool[] foundObjects = new bool[Objects.Count];
         for (int i = 0; i < foundObjects.Length - 1; i++) {
            foundObjects[i] = false;
         }
         _saveNetData.SetBoolArray(kSaveNetDataArrayString, foundObjects);
      }
      else {
         bool[] savedData = _saveNetData.GetBoolArray(kSaveNetDataArrayString);
         // Items are removed by reference rather than index. For example, Objects [A,B,C] with
         // saved [true,false,true] leaves the pool as [B].
         for (int i = Objects.Count - 1; i > -1; i--) {
            if (savedData[i] == true) {
               Debug.Log("<color=cyan> Already had so removing" + Objects[i].name + " </color>");
               _availableObjects.Remove(Objects[i]);
            }
         }
      }
   }

	void Update() {
		
		if(useDebugKeys) {
			if(Input.GetKeyDown("i")) {
            LoadNet();
         }
			if(Input.GetKeyDown("o")) {
            ToggleNetOpen();
         }
			
		}

		// Moves the bell's 3D sound position to the Bell object every frame.
		bellPosition = UnityUtil.to3DAttributes (Bell.transform.position);
		BellInstance.set3DAttributes(bellPosition);

		// The spin and the rope's 0.0016 local-x step are applied per frame, not scaled by
		// Time.deltaTime, so both follow the frame rate; the rope moves +x while unwinding and -x
		// while winding.
		WinchSpoolDrum.transform.Rotate(Vector3.left, WinchRotateSpeed, Space.Self);
		if(WinchRotateSpeed < 0){
         WinchToPulley.transform.localPosition += new Vector3(.0016f, 0, 0);
		} else if(WinchRotateSpeed > 0) {
         WinchToPulley.transform.localPosition += new Vector3(-.0016f, 0, 0);
      }
   }

   ////Called by NetArm Pulley to pull in or push out Net Arm
   public void ToggleNetArmPole() {
      // Pulls the pole in only when it is out and the net is up; any other state swings it out.
      // The flag becomes false only when iTween calls SetNetArmPoleOutFalse by name after the
      // rotation ends, but going out sets it true at once.
      if (NetArmPoleOut && NetUp) {
         Debug.Log("Net coming in");
         iTween.RotateTo(NetArmPole, iTween.Hash(
            "y", -90,
            "speed", 15,
            "easeType", "EaseInOutSine",
            "OnCompleteTarget", gameObject,
            "onComplete", "SetNetArmPoleOutFalse"
         ));
      } else {
         SetNetArmPoleOutTrue();
         Debug.Log("Net going out");
         iTween.RotateTo(NetArmPole, iTween.Hash(
            "y", 0,
            "speed", 15,
            "easeType", "EaseInOutSine"
         ));
         CloseNet();
      }
   }

	/// <summary>
	/// The NetArmPoleHandleUp flag means repeated raise or lower calls do nothing, and each call
	/// switches the reticule type.
	/// </summary>
	public void NetArmPoleHandleRaise() {
		if (!NetArmPoleHandleUp) {
			FMOD_StudioSystem.instance.PlayOneShot (HandleReturn, NetArmPoleHandle.transform.position);
			iTween.RotateTo (
				NetArmPoleHandle, iTween.Hash (
					"y", -90,
					"speed", 80,
					"isLocal", true,
					"easeType", "easeInCubic"));
			NetArmPoleHandleUp = true;
			ReticuleType._retType = ReticuleType.retType._retDefault;
		}
	}

	public void NetArmPoleHandleLower() {
		if (NetArmPoleHandleUp) {
			FMOD_StudioSystem.instance.PlayOneShot (HandleBounce, NetArmPoleHandle.transform.position);
			iTween.RotateTo (
				NetArmPoleHandle, iTween.Hash (
					"y", 0,
					"speed", 50,
					"isLocal", true,
					"easeType", "easeOutBounce"));
			NetArmPoleHandleUp = false;
			ReticuleType._retType = ReticuleType.retType._retLeftRight;
		}
	}

   //Called by input for pressing the net arm button
   public void DropNet() {
      //if the net isn't already dropped and is retracted, drop it
      if (!netDropped && NetRetracted && NetHandle.netPosition < 2f) {
         Debug.Log("Raise Net");

			NetArmPoleHandleRaise ();
         netDropped = true;

         // The "Dropped" bools start the net and rope animations; their events in NetEvents later
         // mark the net extended and stop the winch.
         netAnim.SetBool("Dropped", true);
         winchRopeAnimator.SetBool("Dropped", true);

         FMOD_StudioSystem.instance.PlayOneShot(winchUnwindAsset, WinchSpoolDrum.transform.position);
         FMOD_StudioSystem.instance.PlayOneShot(winchLeverOutAsset, WinchLever.transform.position);

         WinchRotateSpeed = -3f;

         if (NetOpen)
            CloseNet();
      }
   }

   public void RaiseNet() {

      // Raising is allowed only after Event_NetExtended has set NetExtended, and again only with
      // the handle under 2.
      if (netDropped && NetExtended && NetHandle.netPosition < 2f) {

         Debug.Log("Raise Net");

         netDropped = false;

         netAnim.SetBool("Dropped", false);
         winchRopeAnimator.SetBool("Dropped", false);

         FMOD_StudioSystem.instance.PlayOneShot(winchWindAsset, WinchSpoolDrum.transform.position);
         FMOD_StudioSystem.instance.PlayOneShot(winchLeverInAsset, WinchLever.transform.position);

         WinchRotateSpeed = 3f;

      }

   }

   public void ToggleNetOpen() {
      // Opening needs the handle past 50 of 90, so at 40 nothing happens; closing has no position
      // requirement.
      if (NetOpen == false && NetHandle.netPosition > 50f) {
         OpenNet();
      } else if (NetOpen == true) {
         CloseNet();
      }
   }

   void SetNetArmPoleOutTrue() {
      NetArmPoleOut = true;
   }

   /// <summary>
   /// Invoked by iTween through the onComplete name string, so renaming it breaks the pole-in
   /// callback.
   /// </summary>
   void SetNetArmPoleOutFalse() {
      NetArmPoleOut = false;
   }

   public void LoadNet() {
      if (NetLoaded == false) {
			// Random.Range with int bounds excludes the maximum, so the index is always within the
			// list.
			int spawnNumber = Random.Range (0, _availableObjects.Count);
			NetContents = Instantiate (_availableObjects[spawnNumber]);
			// The clone takes the prefab's name without Unity's "(Clone)" suffix, so the journal
			// and PlayerPrefs see the plain item name.
			NetContents.name = _availableObjects [spawnNumber].name;

			PlayerPrefs.SetString (_availableObjects [spawnNumber].name, "found");
			NetColliderLower.SetActive (true);

         bool[] foundObjects = _saveNetData.GetBoolArray(kSaveNetDataArrayString);
         // Matching is by reference, so every Objects slot that holds this prefab is flagged.
         for(int i = 0; i < Objects.Count; i++) {
            if (Objects[i] == _availableObjects[spawnNumber]) {
               foundObjects[i] = true;
            }
         }

         _saveNetData.SetBoolArray(kSaveNetDataArrayString, foundObjects);
         // With Objects of three items, the third catch empties the pool; the block below then
         // refills it and clears every flag, so the next cycle can yield all three again.
         _availableObjects.RemoveAt(spawnNumber);
         
			// Parented to the spawn point so the item rides with the net until OpenNet releases
			// it.
			NetContents.transform.parent = ItemSpawnPoint.transform;
			NetContents.transform.position = ItemSpawnPoint.transform.position;
			NetLoaded = true;
			Debug.Log ("Net loaded with " + NetContents.transform.name);
			RingBell ();

         if (_availableObjects.Count < 1) {
            _availableObjects = new List<GameObject>(Objects);
            for (int i = 0; i < foundObjects.Length; i++) {
               foundObjects[i] = false;
            }
         }

         // Saved a second time so that a cleared cycle is persisted as all-false.
         _saveNetData.SetBoolArray(kSaveNetDataArrayString, foundObjects);
      }
   }

   void OpenNet() {
      Debug.Log("OpenNet() - Open");
      NetBottomOpen.SetActive(true);
      NetBottomClosed.SetActive(false);

      NetOpen = true;

      FMOD_StudioSystem.instance.PlayOneShot(netOpenEvent, ItemSpawnPoint.transform.position); //Net open/shut

      // Releasing a catch reparents it to the boat with physics, resets the radio timer, stops the
      // bell, counts the item and reports its name to the journal.
      if (NetLoaded == true) {
         PrepareItem(NetContents);
         NetLoaded = false;
         RadioControl.ResetRadioTime();
			StopBell ();
         RadioControl.itemsCollected++;
         NetColliderLower.SetActive(false);

         Journal journal = FindObjectOfType<Journal>();
         journal.FoundItem(NetContents.transform.name);
      }
   }

   void CloseNet() {
      Debug.Log("CloseNet()");
      NetBottomOpen.SetActive(false);
      NetBottomClosed.SetActive(true);
      NetOpen = false;
		FMOD_StudioSystem.instance.PlayOneShot(netOpenEvent, ItemSpawnPoint.transform.position); //Net open/shut
   }

   void PrepareItem(GameObject item) {
      // Change the parent of the net contents to make it part of the boat.
      item.transform.parent = Boat.transform;
      item.AddComponent<Rigidbody>();
      item.GetComponent<Rigidbody>().useGravity = true;
      item.GetComponent<Rigidbody>().isKinematic = false;
      // Continuous dynamic collision helps the falling item avoid passing through the boat's
      // colliders.
      item.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
   }

	void RingBell(){
		Debug.Log ("Ring Bell");
		BellInstance.start();
		bellAnimator.SetBool ("BellDinging", true);
	}

	void StopBell(){
		Debug.Log ("Stop Bell");
		BellInstance.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		bellAnimator.SetBool ("BellDinging", false);
	}

	/// <summary>
	/// Stops and releases the bell event when the component is disabled.
	/// </summary>
	void OnDisable () {
		BellInstance.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		BellInstance.release ();
		Debug.Log ("On Disable called on radio control");
	}
}
