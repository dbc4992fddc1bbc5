/*
 * Lets the player pick up, examine, place and throw items by raycasting along this object's
 * forward direction. Update polls the Use button and the right mouse button each frame, and
 * `heldItem`'s tag picks the branch that runs. Empty-handed, Interact acts on whatever the ray
 * hits. While holding an ordinary item, FindSurface moves a ghost copy made by CreateGhost over
 * hit surfaces, and the ghost's collisions decide `canPlace`, which PlaceItem checks. The scroll
 * and the message bottle take their own path: the scroll goes into the bottle, the SwitchCorks
 * tween callback unlocks bottle pickup, and throwing the bottle at a wall fades out the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInteraction : MonoBehaviour {

	/// <summary>
	/// Parent given to placed items and to the discarded scroll, so they move with the boat; looked
	/// up by name in Start.
	/// </summary>
	private GameObject Boat;
	public GameObject netControlObj;
	private NetControl netControl; 

	/// <summary>
	/// Null when the hands are empty; most branches in Update and Interact check it.
	/// </summary>
	public GameObject heldItem;

	public float reachLength;
	public GameObject examineItemPosGO;
	private Vector3 examineItemPos;
	public Vector3 placeItemPos;	

	/// <summary>
	/// Both this and canPlace must be true for PlaceItem to act; DestroyGhost resets both to false.
	/// </summary>
	public bool surfaceFound;
	public bool canPlace;

	public Material ghostItemMaterial;
	public GameObject ghostItem;
	/// <summary>
	/// Updated from GhostControl while Use is held; applied to the ghost each frame and to the real
	/// item when it is placed, so the item lands as the ghost showed.
	/// </summary>
	private Vector3 ghostItemRotation;
	private bool rotatingGhost;
	GhostControl ghostControl;

	public LayerMask layerMask;

	public float rotationModifier;
	private UnityStandardAssets.Characters.FirstPerson.FirstPersonController _controller;


	Vector3 itemRotation;

	Quaternion fromRotation;
	Quaternion toRotation;

	float xDeg;
	float yDeg;

	/// <summary>
	/// While true, Update skips Interact, so releasing Use during a right-click examination picks
	/// up or places nothing.
	/// </summary>
	bool examining;

	UnityStandardAssets.ImageEffects.Blur blur; 

	UnityEngine.UI.Text examineText;
	/// <summary>
	/// The examine hint, and the rotation hint chained after it, are shown only around the first
	/// examination.
	/// </summary>
	private bool firstExamination = true;

	UnityEngine.UI.Text rotateText;
	bool firstRotation; 

	Journal _journal;
	public ReticuleType _journalReticuleType;

	public GameObject PaperScroll;
	public GameObject PaperScrollOutlineOnly;
	public GameObject PaperScrollBottle;
	public GameObject PaperCollider;
	public GameObject CorkDesk;
	public GameObject CorkBottle;
	public GameObject MessageBottle;
	/// <summary>
	/// Stays false until SwitchCorks runs, so the bottle can't be picked up before the scroll is
	/// inside it.
	/// </summary>
	private bool CanPickupBottle;
	public GameObject TypewriterPaper;
	public LayerMask BottleWallLayerMask;
	public float bottleThrowDistance;
	public float ThrowBottleForceZ;
	public float ThrowBottleForceY;
	public float ThrowBottleForceX;
	Menu menu;

	public FMODAsset PaperInBottle;
	public FMODAsset CorkPop;
	public FMODAsset RemovePaper;
	public FMODAsset ReplacePaper;

	public Animator Net;
	/// <summary>
	/// Caches scene objects by name and type; each named object ("Boat", "RightClick", "Rotation",
	/// "PaperCollider", "Menu") must exist for the lines that use it.
	/// </summary>
	void Start () {
		Boat = GameObject.Find("Boat");

		ghostControl = gameObject.GetComponent<GhostControl>();
		ghostItemRotation = ghostControl.newGhostRotation;

		_controller = FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();

		examineText = GameObject.Find("RightClick").GetComponent<UnityEngine.UI.Text>();
		rotateText = GameObject.Find("Rotation").GetComponent<UnityEngine.UI.Text>();

		// A zero-duration fade makes both hints invisible at once, until ExaminationText or
		// GhostRotationText fades them in.
		examineText.CrossFadeAlpha(0.0f, 0.0f, true);
		rotateText.CrossFadeAlpha(0.0f, 0.0f, true);

		netControl = netControlObj.GetComponent<NetControl>();

		examineItemPos = examineItemPosGO.transform.localPosition;

		blur = gameObject.GetComponentInChildren<UnityStandardAssets.ImageEffects.Blur>();
		blur.enabled = false;

		PaperCollider = GameObject.Find("PaperCollider");

		menu = GameObject.Find("Menu").GetComponent<Menu>();

		_journal = FindObjectOfType<Journal>();
	}
	

	void Update () {

		// Acting on release rather than press lets a held Use rotate the ghost (below), with the
		// release placing the item at the rotation reached.
		if ((Input.GetButtonUp("Use"))  &&  (examining == false) ) {
			Interact();

			HideGhostRotationText();
		}

		// Scroll and bottle are picked up without a ghost, so FindSurface, which works on
		// ghostItem, is skipped for them.
		if(heldItem != null  &&  heldItem.tag != "PaperScroll"  &&  heldItem.tag != "BottleMessage") {
			FindSurface();
		}

		if(heldItem != null  &&  heldItem.tag == "PaperScroll") {
			RaycastHit hit;
			if (Physics.Raycast(transform.position, transform.forward, out hit, reachLength, layerMask)) { 

				// The outline hint changes only when the ray hits something; on a miss it keeps
				// its last state.
				if(hit.transform.name == "Bottle") {
					PaperScrollOutlineOnly.SetActive(true);
				}
				else {
					PaperScrollOutlineOnly.SetActive(false);
				}
			}

			// GetButton is true on every frame Use is held, but PutScrollInBottle clears heldItem,
			// so insertion happens once.
			if(Input.GetButton("Use")) {
				Debug.Log("trying to put paper scroll in bottle");

				RaycastHit hit2;
				if (Physics.Raycast(transform.position, transform.forward, out hit2, reachLength, layerMask)) { 
					if(hit2.transform.name == "BottleMessage") {
						Debug.Log("Put message in bottle");
						PutScrollInBottle();
					}
				}
			}
		}
			
		RaycastHit hit3;
		// The throw needs the bottle in hand, a "BottleWall" object within bottleThrowDistance on
		// BottleWallLayerMask, and the press frame of Use; since pickup happens on release, the
		// throw takes a separate press.
		if((heldItem != null) && (heldItem.tag == "BottleMessage")  &&  (Physics.Raycast(transform.position, transform.forward, out hit3, bottleThrowDistance, BottleWallLayerMask))  &&  hit3.transform.tag == "BottleWall"  &&  (Input.GetButtonDown("Use"))) {
			Debug.Log("Should Throw bottle");
			ThrowBottle();
		}

		// The bottle also passes this check, so it can be examined with a right-click like an
		// ordinary item.
		if((heldItem != null)  &&  (heldItem.tag != "PaperScroll")) {

			if(Input.GetButton("Use")) {
				rotatingGhost = true;
				ghostItemRotation = ghostControl.rotateGhost();
			}

			if(Input.GetButtonUp("Use")) {
				Debug.Log("GetButtonUp Use");
				if(rotatingGhost) {
					_controller.enabled = true;
					rotatingGhost = false;
				}

			}

			// ExamineItem runs every frame the button is held, applying that frame's mouse
			// movement to the item.
			if(Input.GetMouseButton(1)) { //right click hold
				HeldItemPosition heldItemPosition = heldItem.GetComponent<HeldItemPosition>();
				ExamineItem(heldItemPosition.examinedPositionOffset);
			}

			// HideExaminationText ends the first-time hint and starts the rotation-hint chain.
			if(Input.GetMouseButtonUp(1)) { // right click let go
				HoldItem();
				HideExaminationText();
			}
		}
	}

	/// <summary>
	/// With an item in hand, it places only when the ray hits a "Surface"; a miss or any other hit
	/// does nothing. Empty-handed, and only while the journal is closed, the hit object decides:
	/// the net collider toggles the net, a "Pickupable" is picked up, the paper collider hands over
	/// the scroll, and the bottle is handed over once CanPickupBottle is set.
	/// </summary>
	void Interact() {
		RaycastHit hit;
		if(heldItem != null) {// if carrying item
			if (Physics.Raycast(transform.position, transform.forward, out hit, reachLength, layerMask))  { 
				if(hit.transform.tag == "Surface") {
					PlaceItem();
				}
				else {
					return;
				}
			}
			else {
				return;
			}
		}
		else // if not carrying an item
			if (Physics.Raycast(transform.position, transform.forward, out hit, reachLength, layerMask)  &&  !_journal._bActive)  { 
				
				Debug.Log("PlayerUsed = " + hit.transform.name);

				// Compares the collider's own name, not the hit transform's, so a child collider
				// with this name matches.
				if(hit.collider.name == "NetCollider") {
					Debug.Log("IC_NetOpener hit");
					netControl.ToggleNetOpen();
				}

					

				// Each check below requires heldItem to be null, so after one pickup the later
				// checks in this call fail.
				if(hit.transform.tag == "Pickupable"  &&  heldItem == null) {
					Debug.Log("Trying to pickup = " + hit.transform.name);
					PickupItem(hit.transform.gameObject);
				}

				if(hit.transform.name == "PaperCollider"  &&  heldItem == null  &&  !_journal._bActive) {
					Debug.Log("Trying to pickup = " + hit.transform.name);
					// The PaperScroll object, not the hit collider, becomes the held item.
					PaperScroll.SetActive(true);
					PickupScrollOrBottle(PaperScroll);
				}
					

				if(hit.transform.name == "BottleMessage"  &&  heldItem == null  &&  CanPickupBottle) {
					Debug.Log("Trying to pickup = " + hit.transform.name);
					PickupScrollOrBottle(MessageBottle);
				}
			}
	}

	/// <summary>
	/// Attaches the item to this transform at its HeldItemPosition pose. It is made kinematic and a
	/// trigger, so it follows the view without physics pushing it or the player. Only the item and
	/// its direct children move to layer 13, since iterating a Transform yields only direct
	/// children. The ghost is made last, from the item as now set up.
	/// </summary>
	void PickupItem(GameObject item) {
		Debug.Log("PickupItem()");
		ExaminationText();

		item.transform.parent = transform;

		HeldItemPosition heldItemPosition = item.GetComponent<HeldItemPosition>();
		item.transform.localPosition = heldItemPosition.heldPosition;
		item.transform.localEulerAngles = heldItemPosition.heldRotation;
		

		item.GetComponent<Rigidbody>().isKinematic = true;
		item.GetComponent<Collider>().isTrigger = true;

		item.layer = 13;

		foreach (Transform child in item.transform) {
			Debug.Log("child of held item: " + child.transform.name);
			child.gameObject.layer = 13; // 13 == playerClicking
		}

		heldItem = item;

		// adding in item Ghosts

		CreateGhost(heldItem);
	}

	/// <summary>
	/// Reverses PickupItem's physics settings and clears the ghost; the children keep layer 13.
	/// </summary>
	void DropItem(GameObject item) {
		Debug.Log("DropItem()");
		item.transform.parent = null;
		item.GetComponent<Rigidbody>().isKinematic = false;
		item.GetComponent<Collider>().isTrigger = false;

		item.layer = 12; // 12 == ground

		heldItem = null;

		DestroyGhost();
	}

	/// <summary>
	/// Four outcomes: a "Surface" hit shows the ghost there and updates canPlace. A hit on anything
	/// that is neither a surface nor pickupable clears surfaceFound and hides the ghost. A
	/// pickupable hit changes nothing. A miss hides the ghost but leaves surfaceFound as it was,
	/// and Interact returns on a miss anyway.
	/// </summary>
	void FindSurface() {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, reachLength, layerMask))  { 
			if(hit.transform.tag == "Surface") {
				surfaceFound = true;
				placeItemPos = hit.point;

				//ghost placement

				if(heldItem != null) {
					ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();
					ghostCollider.shouldCollide = true;

					PlaceGhost(hit.point);
					// canPlace becomes false while the ghost overlaps something.
					TestPlacement();
					GhostRotationText();
				}

			}
			else if(hit.transform.tag != "Surface"  &&  hit.transform.tag != "Pickupable") {
				surfaceFound = false;

				if(heldItem != null) {
					ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();
					ghostCollider.shouldCollide = false;
					HideGhost();
				}
			}
		}
		else {
			HideGhost();
		}
	}

	void PlaceGhost(Vector3 hitPoint) {
		ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();

		// The ghost sits at a fixed 0.05 above the hit point.
		Vector3 sizeHeight = new Vector3(0.0f, .05f, 0.0f);
		ghostItem.transform.position = hitPoint + sizeHeight;
		// For example, a hit at (2, 1, 3) puts the ghost at (2, 1.05, 3).
		ghostItem.transform.eulerAngles = ghostItemRotation;

		ghostCollider.itemWithRenderer.GetComponent<Renderer>().enabled = true;
	} 

	/// <summary>
	/// With no ghost, canPlace keeps its previous value.
	/// </summary>
	void TestPlacement () {
		if(ghostItem != null) {
			ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();
			if(ghostCollider.isColliding == true) {
				 canPlace = false;
			}
			else {
				canPlace = true;
			}
		}
	}		

	void HideGhost() {
		ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();
		ghostCollider.itemWithRenderer.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Clones the held item as a placement preview. The clone spawns at y = -1000, out of view, and
	/// with its renderer off until PlaceGhost moves and shows it.
	/// </summary>
	void CreateGhost(GameObject item) {
		Vector3 ghostSpawnPos = new Vector3(0.0f, -1000.0f, 0.0f);
		ghostItem = Instantiate(item, ghostSpawnPos, Quaternion.identity);

		ItemCollision ghostCollider = ghostItem.GetComponent<ItemCollision>();
		ghostCollider.isGhost = true;

		Material[] materials = ghostCollider.itemWithRenderer.GetComponent<Renderer>().materials;

		// Renderers with one to five material slots get the ghost material in every slot; other
		// counts keep their own materials.
		if (materials.Length == 1){
			Debug.Log ("Change 1 Texture");
			materials[0] = ghostItemMaterial;
		}

		if (materials.Length == 2){
			Debug.Log ("Change 2 Textures");
			materials[0] = ghostItemMaterial;
			materials[1] = ghostItemMaterial;
		}

		if (materials.Length == 3){
			Debug.Log ("Change 3 textures");
			materials[0] = ghostItemMaterial;
			materials[1] = ghostItemMaterial;
			materials[2] = ghostItemMaterial;
		}

		if (materials.Length == 4){
			Debug.Log ("Change 4 textures");
			materials[0] = ghostItemMaterial;
			materials[1] = ghostItemMaterial;
			materials[2] = ghostItemMaterial;
			materials[3] = ghostItemMaterial;
		}

		if (materials.Length == 5){
			Debug.Log ("Change 5 textures");
			materials[0] = ghostItemMaterial;
			materials[1] = ghostItemMaterial;
			materials[2] = ghostItemMaterial;
			materials[3] = ghostItemMaterial;
			materials[4] = ghostItemMaterial;
		}

		// Renderer.materials returns a copy of the array, so the edited array has to be assigned
		// back to take effect.
		ghostCollider.itemWithRenderer.GetComponent<Renderer>().materials = materials;
		ghostCollider.itemWithRenderer.GetComponent<Renderer>().enabled = false;
		// The clone starts counting collisions from zero rather than from the copied component's
		// value.
		ghostCollider.collisionCount = 0;
		
		ghostItem.layer = 15; // ghost item layer to avoid collision w boxcolliders

		// DestroyImmediate removes the old collider at once, so the GetComponent below can't
		// return it when it is a BoxCollider.
		DestroyImmediate(ghostItem.GetComponent<Collider>());
		ghostItem.AddComponent<BoxCollider>();

		BoxCollider ghostBoxCollider = ghostItem.GetComponent<BoxCollider>();
		// As a trigger, the box reports overlaps without physically pushing anything it touches.
		ghostBoxCollider.isTrigger = true;
	}

	/// <summary>
	/// Resetting the flags makes the next held item find a surface before it can be placed.
	/// </summary>
	void DestroyGhost() {
		if(ghostItem != null) {
			Destroy(ghostItem);
		}
		surfaceFound = false;
		canPlace = false;
	}


	/// <summary>
	/// Places only when surfaceFound and canPlace are both true; otherwise the item stays in hand.
	/// </summary>
	void PlaceItem() {
		Debug.Log("PlaceItem() - 1");

			if (surfaceFound == true  &&  canPlace == true) {
				
				

				heldItem.GetComponent<Collider>().isTrigger = false;

				// Parenting to the boat makes the item move with it.
				heldItem.transform.parent = Boat.transform;

				// The item goes to the raw hit point, 0.05 below where the ghost was drawn, and
				// physics settles it once it is non-kinematic.
				heldItem.transform.position = placeItemPos;

				heldItem.transform.eulerAngles = ghostItemRotation;


				heldItem.layer = 12; // 12 == ground

				heldItem.GetComponent<Rigidbody>().isKinematic = false;

				heldItem = null;
				DestroyGhost();
				_controller.enabled = true;
			}
			else {
				return;
			}
	}
		
	/// <summary>
	/// Unlike PickupItem, it leaves the rigidbody and collider alone and makes no ghost.
	/// </summary>
	void PickupScrollOrBottle(GameObject item) {
		// Taking the scroll from the typewriter happens only while the paper in the bottle isn't
		// shown; it hides the typewriter paper and its collider and changes the reticule.
		if (item.transform.tag == "PaperScroll"  &&  !PaperScrollBottle.activeSelf) {
			TypewriterPaper.SetActive(false);
			PaperCollider.SetActive(false);
			_journalReticuleType._retType = ReticuleType.retType._retReplacePaper;

			FMOD_StudioSystem.instance.PlayOneShot(RemovePaper, TypewriterPaper.transform.position);

		}

		if(item.transform.tag == "BottleMessage") {
			_journalReticuleType._retType = ReticuleType.retType._retDefault;
			foreach (Transform child in item.transform) {
				Debug.Log("child of held item: " + child.transform.name);
				child.gameObject.layer = 13; // 13 == playerClicking
			}
		}
		else {
			foreach (Transform child in item.transform) {
				Debug.Log("child of held item: " + child.transform.name);
				child.gameObject.layer = 13; // 13 == playerClicking
			}
		}

		Debug.Log("PickupScrollOrBottle()");
		ExaminationText();

		item.transform.parent = transform;

		HeldItemPosition heldItemPosition = item.GetComponent<HeldItemPosition>();
		item.transform.localPosition = heldItemPosition.heldPosition;
		item.transform.localEulerAngles = heldItemPosition.heldRotation;

		item.layer = 13;

		heldItem = item;
	}

	/// <summary>
	/// Sends the scroll out of view to y = -1000 instead of deactivating it, then treats heldItem
	/// as the scroll and releases it to the boat.
	/// </summary>
	public void GetRidOfScroll() {
		PaperScroll.transform.position = new Vector3(0f, -1000f, 0f);

		Debug.Log("GetRidOfScroll()");
		heldItem.transform.parent = Boat.transform;
		heldItem.layer = 12;

		heldItem = null;

		_controller.enabled = true;
	}		

	/// <summary>
	/// Runs every frame while right-click is held. It moves the item under the examine pivot at the
	/// given offset and rotates that pivot about the player's up and right axes. For example, a
	/// Mouse X of 0.5 with rotationModifier 4 turns it -2 degrees about up.
	/// </summary>
	void ExamineItem(Vector3 offset) {
		examining = true;
		blur.enabled = true;
		heldItem.transform.parent = examineItemPosGO.transform;
		heldItem.transform.localPosition = offset;

		_controller.enabled = false;

		float rotX = Input.GetAxis("Mouse X");
		float rotY = Input.GetAxis("Mouse Y");

		itemRotation = heldItem.transform.localEulerAngles;
		itemRotation.y -= rotX * rotationModifier;

		examineItemPosGO.transform.RotateAround(examineItemPosGO.transform.position, transform.up, -rotX * rotationModifier);
		examineItemPosGO.transform.RotateAround(examineItemPosGO.transform.position, transform.right, rotY * rotationModifier);
	}

	/// <summary>
	/// Resetting the pivot's rotation makes the next examination start unrotated.
	/// </summary>
	void HoldItem() {
		examining = false;
		blur.enabled = false;
		heldItem.transform.parent = transform;

		HeldItemPosition heldItemPosition = heldItem.GetComponent<HeldItemPosition>();
		heldItem.transform.localPosition = heldItemPosition.heldPosition;
		heldItem.transform.localEulerAngles = heldItemPosition.heldRotation;
		examineItemPosGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

		_controller.enabled = true;
	}



	/// <summary>
	/// Each pickup before the hint is hidden starts another 15-second countdown;
	/// HideExaminationText acts only the first time.
	/// </summary>
	void ExaminationText() {
		if (firstExamination == true) {
			Debug.Log("Show examination text");
			examineText.CrossFadeAlpha(1.0f, 0.5f, true);
			StartCoroutine("ExaminationTextCountdown");
		}
		else {
			return;
		}
	}

	IEnumerator ExaminationTextCountdown() {
		Debug.Log("ExaminationTextCountdown");
		yield return new WaitForSeconds(15);
		HideExaminationText();
	}

	void HideExaminationText() {
		if (firstExamination == true) {
			Debug.Log("Hide examination text");
			examineText.CrossFadeAlpha(0.0f, 0.5f, true);
			firstExamination = false;

			// firstRotation is still false when this runs, so nothing shows here; setting it true
			// afterwards makes the next GhostRotationText call from FindSurface show the hint.
			GhostRotationText();
			firstRotation = true;
		}
		else {
			return;
		}
	}

	void GhostRotationText() {
		if (firstRotation == true) {
			Debug.Log("display rotation text");
			rotateText.CrossFadeAlpha(1.0f, 0.5f, true);
			firstRotation = false;
			StartCoroutine("GhostRotationTextCountdown");
		}
	}

	IEnumerator GhostRotationTextCountdown() {
		Debug.Log("GhostRotationTextCountdown");
		yield return new WaitForSeconds(15);
		HideGhostRotationText();
	}

	/// <summary>
	/// Fades out unconditionally, and Update calls it after every Interact.
	/// </summary>
	void HideGhostRotationText () {
		rotateText.CrossFadeAlpha(0.0f, 0.5f, true);
	}



	/// <summary>
	/// The scroll is discarded first, which clears heldItem. The bottle paper then tweens to local
	/// z 0.05 over 1.5 seconds, and iTween calls SwitchCorks on this object by name when it
	/// finishes.
	/// </summary>
	void PutScrollInBottle() {
		PaperScrollOutlineOnly.SetActive(false);
		PaperScrollBottle.SetActive(true);
		GetRidOfScroll();
		_journalReticuleType._retType = ReticuleType.retType._retDefault;

		FMOD_StudioSystem.instance.PlayOneShot(PaperInBottle, TypewriterPaper.transform.position);
		iTween.MoveTo(PaperScrollBottle, iTween.Hash("z", 0.05f, "time", 1.5f, "easeType", "easeInSine", "isLocal", true, "onCompleteTarget", this.gameObject, "onComplete", "SwitchCorks"));
	}

	/// <summary>
	/// The only place CanPickupBottle becomes true, so the bottle can be picked up only after the
	/// insertion tween.
	/// </summary>
	void SwitchCorks() {
		CorkDesk.SetActive(false);
		CorkBottle.SetActive(true);

		CanPickupBottle = true;

		FMOD_StudioSystem.instance.PlayOneShot(CorkPop, CorkBottle.transform.position);
	}			

	void ThrowBottle() {
		// bottle appear and fly away
		Debug.Log("ThrowBottle()");
		heldItem.layer = 20; // bottle layer
		heldItem.transform.parent = null;

		Rigidbody heldItemRigidBody = heldItem.GetComponent<Rigidbody>();
		heldItemRigidBody.isKinematic = false;
		heldItemRigidBody.useGravity = true;
		// AddRelativeForce works in the bottle's own axes, so the throw direction follows its
		// orientation when released, and the unit torque spins it about its local x.
		heldItemRigidBody.AddRelativeForce(new Vector3(ThrowBottleForceX,ThrowBottleForceY,ThrowBottleForceZ), ForceMode.Impulse);
		heldItemRigidBody.AddRelativeTorque(new Vector3(1.0f,0f,0f), ForceMode.Impulse);

		heldItem = null;

		// Three seconds after the throw, the menu is switched to its fade-out state.
		StartCoroutine("ThrowBottleFade");
	}

	IEnumerator ThrowBottleFade() {
		yield return new WaitForSeconds(3);
		menu.menuState = Menu.MenuStates.FadeOut;
	}
}
