/*
 * Builds the boat scene in code, object by object, and lets other code look its objects up by
 * name. Register maps level 1 to Build and level 2 to clearing the name registry. Build creates
 * each object through Make, which records the first object made under every name. It then sets
 * each script's fields to point at objects made earlier in Build. Find checks the active scene
 * first and then falls back to that registry, so objects made inactive can still be reached, and
 * any entry that has since been destroyed is returned as a plain null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The boat scene, built in code as the editor's scene file would hold it: every script of the game on
/// its object with its Inspector fields set. Level 1 is this scene, level 2 the empty exit screen. The
/// deck's top is at y 0 and the player starts at the middle of the deck looking along +z, with every
/// object it uses within reach and nothing in between.
/// </summary>
public static class BoatScene
{
    /// <summary>
    /// Name to the first object Make created under it. Build and level 2 clear it, so entries last
    /// for one load of the boat scene.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public static void Register()
    {
        // Loading level 1 rebuilds the scene from nothing through Build.
        Engine.levels[1] = Build;
        // Level 2 builds no objects and only clears the registry, so Find there falls back to
        // GameObject.Find alone.
        Engine.levels[2] = made.Clear;
    }

    /// <summary>The active object of that name, else the one the scene made under it, active or not.</summary>
    public static GameObject Find(string name)
    {
        // GameObject.Find only sees active objects, so inactive ones such as the prefabs, the
        // paper scroll or the open net bottom need the registry lookup below.
        GameObject found = GameObject.Find(name);
        // A destroyed object stays in the dictionary but compares equal to null under Unity's
        // equality; reassigning a true null makes every caller's null test agree. If TryGetValue
        // misses, found is already null.
        if (found == null && made.TryGetValue(name, out found) && found == null)
            found = null;
        return found;
    }

    /// <summary>
    /// Every Build object comes through here, so every one of them can be looked up by name.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the scene root, and x, y, z are then world
        // coordinates.
        if (parent != null)
            o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        // Turns the object to match its parent. Pickupable sets its own turn after this.
        o.transform.localEulerAngles = Vector3.zero;
        // The first object made under a name wins; a later one of the same name is not registered
        // and Find only reaches it if it is active.
        if (!made.ContainsKey(name))
            made[name] = o;
        return o;
    }

    static BoxCollider Box(GameObject o, Vector3 center, Vector3 size, bool trigger = false)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Gives the renderer fixed local bounds and one new material made from the object's name.
    /// Point in Commands uses these bounds to aim at objects that have no collider.
    /// </summary>
    static MeshRenderer Mesh(GameObject o, Vector3 center, Vector3 size)
    {
        MeshRenderer mesh = o.AddComponent<MeshRenderer>();
        mesh.localBounds = new Bounds(center, size);
        mesh.sharedMaterials = new[] { new Material(o.name) };
        return mesh;
    }

    /// <summary>
    /// Returns the component, while the new child object it sits on is still registered under the
    /// name.
    /// </summary>
    static T Add<T>(GameObject parent, string name, float x, float y, float z) where T : Component
    {
        return Make(name, parent, x, y, z).AddComponent<T>();
    }

    static FMODAsset Sound(string path)
    {
        // Prefixes each path with FMOD's event root, so Sound("Net/Bell") becomes
        // "event:/Net/Bell".
        return new FMODAsset { path = "event:/" + path };
    }

    /// <summary>
    /// A thing to pick up: its mesh stands on its pivot along local +z (the object is turned -90 about x,
    /// as the ghost is), the root's MeshCollider is the one ItemCollision switches, and the root's box after
    /// it is what rays and the deck meet, so PlaceItem puts it back on the ground layer.
    /// </summary>
    static GameObject Pickupable(string name, GameObject parent, float x, float z, float size, bool body)
    {
        // y 0 puts the pivot on the deck's top.
        GameObject item = Make(name, parent, x, 0, z);
        item.tag = "Pickupable";
        // Set in world angles after parenting. A -90 turn about x carries local +z to world up.
        item.transform.eulerAngles = new Vector3(-90, 0, 0);
        // The bounds sit half the size along local z, which after the turn is upward: for the 0.5
        // crate the centre is 0.25 above the pivot and the box spans world y 0 to 0.5, resting on
        // the deck.
        Vector3 center = new Vector3(0, 0, size / 2), extent = new Vector3(size, size, size);
        Mesh(item, center, extent);
        // The catch prefabs pass false and get no Rigidbody; the deck items get a kinematic one.
        if (body)
            item.AddComponent<Rigidbody>().isKinematic = true;
        item.AddComponent<MeshCollider>();
        HeldItemPosition held = item.AddComponent<HeldItemPosition>();
        held.heldPosition = new Vector3(0.45f, -0.4f, 0.9f);
        held.heldRotation = new Vector3(-90, 0, 0);
        ItemCollision collision = item.AddComponent<ItemCollision>();
        collision.canPlaceColor = new Color(0, 1, 0, 1);
        collision.cantPlaceColor = new Color(1, 0, 0, 1);
        collision.itemWithRenderer = item;
        ItemSound sound = item.AddComponent<ItemSound>();
        sound.fmodAsset = Sound("Items/Impact");
        item.AddComponent<ItemInteraction>();
        Box(item, center, extent);
        return item;
    }

    static void Build()
    {
        // Without this, the first-name-wins rule in Make would keep objects from an earlier build
        // that are now destroyed, and Find would return null for their names.
        made.Clear();
        Vector3 zero = Vector3.zero;

        // The menu runs first each frame, so the Escape that closes the journal doesn't open the game menu.
        GameObject canvas = Make("Canvas", null, 0, 0, 0);
        Menu menu = Make("Menu", null, 0, 0, 0).AddComponent<Menu>();
        // Turns the menu on for this build.
        menu.d_useMenu = true;
        menu.mainMenuObjects = Make("MainMenu", canvas, 0, 0, 0);
        menu.mainMenuAnim = menu.mainMenuObjects.AddComponent<Animator>();
        menu.gameMenu = Make("GameMenu", canvas, 0, 0, 0);
        menu.gameMenuAnim = menu.gameMenu.AddComponent<Animator>();
        menu.fadeCanvas = Make("FadeCanvas", canvas, 0, 0, 0);
        // The fade canvas gets a link back to the menu that owns it.
        menu.fadeCanvas.AddComponent<FadeCanvas>().menu = menu;
        menu.fadeCanvasAnim = menu.fadeCanvas.AddComponent<Animator>();
        menu.fadeCanvas2 = Make("FadeCanvas2", canvas, 0, 0, 0);
        menu.fadeCanvas2Anim = menu.fadeCanvas2.AddComponent<Animator>();
        // gameIntroCanvas takes the Animator component itself, not its object.
        menu.gameIntroCanvas = Add<Animator>(canvas, "GameIntroCanvas", 0, 0, 0);
        // Placed 4 up and 6 toward the stern from the deck's centre, with no turn.
        menu.menuCamera = Make("MenuCamera", null, 0, 4, -6);
        Add<Text>(canvas, "RightClick", 0, 0, 0).text = "Hold right click to examine";
        Add<Text>(canvas, "Rotation", 0, 0, 0).text = "Hold Use and move the mouse to turn";
        Text topText = Add<Text>(canvas, "topText", 0, 0, 0);
        // Kept in a variable because the anchor lever is handed this text further down.
        Text anchorText = Add<Text>(canvas, "AnchorText", 0, 0, 0);
        anchorText.text = "Drop the anchor to end the night";
        GameObject journalGUI = Make("journalGUI", canvas, 0, 0, 0);
        Add<Text>(journalGUI, "journalText", 0, 0, 0);
        Add<Text>(journalGUI, "PageNumber", 0, 0, 0);

        // The boat, its deck (the ground layer 12) and the sea.
        GameObject boat = Make("Boat", null, 0, 0, 0);
        Animator boatAnimator = boat.AddComponent<Animator>();
        GameObject deck = Make("Deck", boat, 0, 0, 0);
        deck.tag = "Surface";
        deck.layer = 12;
        // Centre -0.25 and height 0.5 put the top at y 0 and the bottom at -0.5. The deck spans -6
        // to 6 in x and z.
        Mesh(deck, new Vector3(0, -0.25f, 0), new Vector3(12, 0.5f, 12));
        Box(deck, new Vector3(0, -0.25f, 0), new Vector3(12, 0.5f, 12));
        // The sea's surface lies 1 below the deck's top, and BerthColliderWaterRenderer is given
        // this object.
        GameObject water = Make("Water", null, 0, -1, 0);
        Mesh(water, zero, new Vector3(200, 0.1f, 200));
        GameObject lights = Make("Lights", boat, 0, 3.5f, -2);
        Add<Light>(lights, "CabinLight", 0, 0, 0);
        // A root object 10 above the deck; QualityAutomator is given it as its heavy-rain effect.
        ParticleSystem rain = Add<ParticleSystem>(null, "Rain", 0, 10, 0);

        // The typewriter desk on the port side, with the message in a bottle beside it. The typewriter
        // runs before the journal each frame, as the Return of a full line relies on, and the journal
        // before the player's camera, whose examine turns the blur on after the journal turns it off.
        GameObject typewriterObject = Make("Typewriter", boat, -2.5f, 1.8f, -1);
        Typewriter typewriter = typewriterObject.AddComponent<Typewriter>();
        // The carriage and paper are the transforms Typewriter moves; it records their starting
        // local positions.
        typewriter.carriage = Make("Carriage", typewriterObject, 0, 0.2f, 0).transform;
        GameObject paper = Make("TypewriterPaper", typewriterObject, 0, 0.35f, -0.1f);
        typewriter.paper = paper.transform;
        // Sits 0.15 above the typewriter's pivot, at the same x and z.
        GameObject journalObject = Make("Journal", boat, -2.5f, 1.95f, -1);
        Box(journalObject, zero, new Vector3(0.5f, 0.3f, 0.4f));
        Journal journal = journalObject.AddComponent<Journal>();
        journal.menu = menu;
        journal.ReturnPaper = Sound("Journal/ReturnPaper");
        // The interaction script is handed this same ReticuleType, so both scripts read and change
        // one component.
        journal._journalReticuleType = journalObject.AddComponent<ReticuleType>();
        journal._journalReticuleType._retType = ReticuleType.retType._retItem;
        // Ten entries, all zero.
        journal._pageLines = new List<int>(new int[10]);

        // The player: on Ignore Raycast, its camera 2.1 above its pivot, the pivot 1 above the floor.
        GameObject player = Make("Player", null, 0, 1, 0);
        // Layer 2 is Unity's built-in Ignore Raycast. The interaction mask further down leaves it
        // out, so the player's own box never blocks its rays.
        player.layer = 2;
        player.AddComponent<Rigidbody>().isKinematic = true;
        // The box spans the pivot to 1 above it, world y 1 to 2.
        Box(player, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1, 0.5f));
        player.AddComponent<FirstPersonController>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.defaultWalkSpeed = 2;
        movement.defaultCameraSensitivity = 2;
        // A chained assignment that sets all three sensitivities to 0.5.
        movement._throttleSensitivity = movement._wheelSensitivity = movement._winchLeverSensitivity = 0.5f;
        movement._journalSensitivity = 0.1f;
        movement._netHandleSensitivity = 0.25f;
        movement._anchorLeverSensitivity = 0.25f;
        // 1 << 12 is 4096, a mask of only the deck's layer.
        player.AddComponent<PlayerYPosition>().layerMask = 1 << 12;
        Add<HeadCollider>(player, "HeadCollider", 0, 2.1f, 0);
        // At the pivot's y 1 this puts the camera at world y 3.1.
        GameObject eye = Make("FirstPersonCharacter", player, 0, 2.1f, 0);
        eye.tag = "MainCamera";
        eye.layer = 2;
        eye.AddComponent<Camera>();
        // A child of the camera, so the examine point stays 0.8 ahead of wherever the player
        // looks.
        GameObject examine = Make("ExaminePosition", eye, 0, 0, 0.8f);
        eye.AddComponent<GhostControl>().rotationMultiplier = 3;
        eye.AddComponent<Blur>();
        eye.AddComponent<VignetteAndChromaticAberration>();
        eye.AddComponent<PerCameraFog>();
        eye.AddComponent<ManipulateObject>().enabled = true;
        eye.AddComponent<ManipulateRigidbody>().enabled = true;
        PlayerInteraction interaction = eye.AddComponent<PlayerInteraction>();

        // Things on the deck: two to pick up and a buoy to turn.
        GameObject crate = Pickupable("Crate", boat, 1.2f, 2, 0.5f, true);
        Pickupable("Bucket", boat, -1.5f, 2.5f, 0.4f, true);
        GameObject buoy = Make("Buoy", boat, 2.5f, 0, 0);
        buoy.tag = "physicsObject";
        buoy.AddComponent<Rigidbody>();
        Mesh(buoy, new Vector3(0, 0.3f, 0), new Vector3(0.6f, 0.6f, 0.6f));
        Box(buoy, new Vector3(0, 0.3f, 0), new Vector3(0.6f, 0.6f, 0.6f));
        // Made inactive, so the catch prefabs under it are inactive in the hierarchy and Find
        // reaches them only through the registry.
        GameObject prefabs = Make("Prefabs", null, 0, -50, 0);
        prefabs.SetActive(false);
        List<GameObject> catches = new List<GameObject>
        {
            Pickupable("Boot", prefabs, 0, 0, 0.3f, false),
            Pickupable("Compass", prefabs, 0, 0, 0.2f, false),
            Pickupable("Lantern", prefabs, 0, 0, 0.35f, false)
        };

        // The net rig on the starboard side: arm, handle, winch, net and bell.
        GameObject netControlObject = Make("NetControl", boat, 3, 0, 3);
        NetControl net = netControlObject.AddComponent<NetControl>();
        netControlObject.AddComponent<RadioControl>();
        net.useDebugKeys = true;
        // The net is handed the three inactive prefabs as its possible catches.
        net.Objects = catches;
        net.NetArmPole = Make("NetArmPole", boat, 3, 2.5f, 1.5f);
        // The pulley sits 2 along the arm pole's local z, out over the starboard rail.
        net.NetArmPulley = Make("NetArmPulley", net.NetArmPole, 0, 0, 2);
        GameObject netObject = Make("Net", net.NetArmPole, 0, -0.5f, 2.5f);
        net.NetHanger = Make("NetHanger", netObject, 0, 0.3f, 0);
        net.NetBottomClosed = Make("NetBottomClosed", netObject, 0, -0.5f, 0);
        net.NetBottomOpen = Make("NetBottomOpen", netObject, 0, -0.5f, 0);
        // The net starts with its closed bottom shown and its open bottom hidden.
        net.NetBottomOpen.SetActive(false);
        // At y 2 the spawn point sits 0.25 above the top of the lower net collider, which spans
        // 1.65 to 1.75.
        net.ItemSpawnPoint = Make("ItemSpawnPoint", boat, 3, 2, 4);
        Box(Make("NetColliderLower", boat, 3, 1.7f, 4), zero, new Vector3(0.8f, 0.1f, 0.8f));
        Box(Make("NetCollider", boat, 2, 2, 3), zero, new Vector3(0.6f, 0.6f, 0.6f));
        net.NetArmPoleHandle = Make("NetArmPoleHandle", boat, 2.5f, 2, 1.5f);
        net.WinchLever = Make("WinchLever", boat, 3.5f, 1, 0.5f);
        net.WinchSpoolDrum = Make("WinchSpoolDrum", boat, 3.5f, 0.8f, 1);
        net.WinchRopeSpool = Make("WinchRopeSpool", net.WinchSpoolDrum, 0, 0, 0);
        net.WinchPulley1 = Make("WinchPulley1", boat, 3.5f, 2, 1);
        net.WinchPulley2 = Make("WinchPulley2", boat, 3.5f, 2.5f, 1.5f);
        net.WinchToPulley = Make("WinchToPulley", boat, 3.5f, 1.4f, 1);
        net.WinchToPulleyRope = Make("WinchToPulleyRope", net.WinchToPulley, 0, 0, 0);
        net.winchRopeAnimator = net.WinchToPulleyRope.AddComponent<Animator>();
        net.WinchPingPong = Make("WinchPingPong", boat, 3.5f, 1.2f, 1);
        net.NetRopeMain_Start = Make("NetRopeMain_Start", net.NetArmPulley, 0, 0, 0);
        net.netAnim = netObject.AddComponent<Animator>();
        // An empty clip with no curves.
        net.netDrop = new AnimationClip();
        net.Bell = Make("Bell", boat, 2.5f, 3, 3);
        net.bellAnimator = net.Bell.AddComponent<Animator>();
        net.winchWindAsset = Sound("Winch/Wind");
        net.winchUnwindAsset = Sound("Winch/Unwind");
        net.winchLeverInAsset = Sound("Winch/LeverIn");
        net.winchLeverOutAsset = Sound("Winch/LeverOut");
        net.netOpenEvent = Sound("Net/OpenShut");
        net.BellEvent = Sound("Net/Bell");
        net.HandleBounce = Sound("Net/HandleBounce");
        net.HandleReturn = Sound("Net/HandleReturn");
        GameObject handleHolder = Make("IC_NetHandle", boat, 1, 2.4f, 1.2f);
        // The left-right reticule goes on the holder, while the box and NetHandle go on its child.
        handleHolder.AddComponent<ReticuleType>()._retType = ReticuleType.retType._retLeftRight;
        GameObject handle = Make("NetHandle", handleHolder, 0, 0, 0);
        Box(handle, zero, new Vector3(0.2f, 0.2f, 0.2f));
        handle.AddComponent<NetHandle>().netHandleAsset = Sound("Net/Handle");
        NetEvents netEvents = Add<NetEvents>(boat, "NetEvents", 3, 0, 3);
        netEvents.net = netObject;
        netEvents.netControl = net;
        netEvents.netDrip = Add<ParticleSystem>(netObject, "NetDrip", 0, -0.5f, 0);
        netEvents.enterWater = Sound("Net/EnterWater");
        netEvents.exitWater = Sound("Net/ExitWater");
        netEvents.NetDrippingAsset = Sound("Net/Dripping");
        // The pulley base is made inline as a child of the arm pole, 1.8 along it, so it is
        // registered like every other object.
        Add<NetRotation>(boat, "NetRotation", 3, 0, 3).NetArmPulleyBase = Make("NetArmPulleyBase", net.NetArmPole, 0, 0, 1.8f);
        Add<NetPFXPosition>(boat, "NetPFXPosition", 0, 0, 0).netPosition = netObject.transform;

        // The anchor lever on the port side: the handle carries the script, its parent turns.
        GameObject lever = Make("AnchorLever", boat, -1, 2.2f, 1);
        GameObject anchorHandle = Make("AnchorHandle", lever, 0, 0.4f, 0);
        Box(anchorHandle, zero, new Vector3(0.2f, 0.2f, 0.2f));
        AnchorLever anchor = anchorHandle.AddComponent<AnchorLever>();
        anchor.anchorText = anchorText;
        anchor.anchorLeverAsset = Sound("Anchor/Lever");
        // The anchor's Animator sits on its own object at (-3, 0, 5), not on the lever.
        anchor.anchorAnim = Add<Animator>(boat, "Anchor", -3, 0, 5);

        // A collider alone, at the same point as the paper scroll made next.
        Box(Make("PaperCollider", boat, -2.5f, 2.3f, -0.6f), zero, new Vector3(0.3f, 0.2f, 0.1f));
        GameObject scroll = Make("PaperScroll", boat, -2.5f, 2.3f, -0.6f);
        scroll.tag = "PaperScroll";
        scroll.AddComponent<HeldItemPosition>().heldPosition = new Vector3(0.3f, -0.3f, 0.6f);
        GameObject scrollOutline = Make("PaperScrollOutlineOnly", scroll, 0, 0, 0);
        scrollOutline.SetActive(false);
        // The outline child is hidden first, and then the scroll itself; both start inactive.
        scroll.SetActive(false);
        GameObject bottle = Make("BottleMessage", boat, -2.5f, 1.8f, 0.5f);
        bottle.tag = "BottleMessage";
        bottle.AddComponent<Rigidbody>().isKinematic = true;
        Mesh(bottle, new Vector3(0, 0.15f, 0), new Vector3(0.15f, 0.3f, 0.15f));
        Box(bottle, new Vector3(0, 0.15f, 0), new Vector3(0.15f, 0.3f, 0.15f));
        bottle.AddComponent<HeldItemPosition>().heldPosition = new Vector3(0.3f, -0.3f, 0.6f);
        GameObject scrollInBottle = Make("PaperScrollBottle", bottle, 0, 0.1f, 0);
        scrollInBottle.SetActive(false);
        // Sits 0.32 up, just above the bottle's 0.3 tall bounds, and starts hidden.
        GameObject corkInBottle = Make("CorkBottle", bottle, 0, 0.32f, 0);
        corkInBottle.SetActive(false);
        // A second box named Bottle, 0.5 further along z than the message bottle, with a collider
        // and no renderer.
        Box(Make("Bottle", boat, -2.5f, 1.8f, 1), new Vector3(0, 0.15f, 0), new Vector3(0.15f, 0.3f, 0.15f));
        // z 6.2 puts the wall just past the deck's edge at 6. It is 12 wide and 3 tall and stays
        // on layer 0.
        GameObject bottleWall = Make("BottleWall", boat, 0, 1.5f, 6.2f);
        bottleWall.tag = "BottleWall";
        Box(bottleWall, zero, new Vector3(12, 3, 0.2f));

        // Wired last because its fields point at the scroll, bottle, cork and net objects made
        // above.
        interaction.netControlObj = netControlObject;
        interaction.reachLength = 5;
        interaction.examineItemPosGO = examine;
        interaction.ghostItemMaterial = new Material("Ghost");
        // The bits of layers 2, 13, 15 and 20 sum to 1089540; the complement keeps every other
        // layer, including the deck's 12, so these rays pass through the player, its camera and
        // the berth triggers.
        interaction.layerMask = ~((1 << 2) | (1 << 13) | (1 << 15) | (1 << 20));
        interaction.rotationModifier = 5;
        interaction._journalReticuleType = journal._journalReticuleType;
        interaction.PaperScroll = scroll;
        interaction.PaperScrollOutlineOnly = scrollOutline;
        interaction.PaperScrollBottle = scrollInBottle;
        // The desk cork is made inline, 0.2 along x and 0.2 along z from the bottle.
        interaction.CorkDesk = Make("CorkDesk", boat, -2.3f, 1.8f, 0.7f);
        interaction.CorkBottle = corkInBottle;
        interaction.MessageBottle = bottle;
        interaction.TypewriterPaper = paper;
        // Layer 0 is Unity's Default layer, the one the bottle wall is left on.
        interaction.BottleWallLayerMask = 1 << 0;
        interaction.bottleThrowDistance = 10;
        interaction.ThrowBottleForceY = 3;
        interaction.ThrowBottleForceZ = 8;
        interaction.PaperInBottle = Sound("Bottle/PaperInBottle");
        interaction.CorkPop = Sound("Bottle/CorkPop");
        interaction.RemovePaper = Sound("Journal/RemovePaper");
        interaction.ReplacePaper = Sound("Journal/ReplacePaper");
        interaction.Net = net.netAnim;

        // The berth below deck at the stern: its door lowers the camera, inside it the sea is hidden.
        GameObject berthDoor = Make("BerthDoor", boat, -4, 1, -3.5f);
        // Ignore Raycast, so the trigger never stops the interaction rays.
        berthDoor.layer = 2;
        // A trigger, so it registers overlaps without blocking movement.
        Box(berthDoor, zero, new Vector3(1.5f, 2, 0.5f), true);
        BerthDoor door = berthDoor.AddComponent<BerthDoor>();
        door.player = player;
        door.playerCamera = eye;
        // Lies 2.25 further toward the stern than the door, its 2.5 depth spanning z -7 to -4.5.
        GameObject berth = Make("BerthCollider", boat, -4, 1, -5.75f);
        berth.layer = 2;
        Box(berth, zero, new Vector3(3, 2, 2.5f), true);
        // The berth trigger is handed the sea object.
        berth.AddComponent<BerthColliderWaterRenderer>().Water = water;
        Add<BerthEntry>(boat, "BerthEntry", -4, 0, -3.5f);

        // The night's sky and lights.
        GameObject sky = Make("SkySphere", null, 0, 0, 0);
        // Bounds 500 across, larger than the 200-wide sea.
        Mesh(sky, zero, new Vector3(500, 500, 500));
        GameObject duskRotator = Make("DuskSunRotator", null, 0, 0, 0);
        GameObject dawnRotator = Make("DawnSunRotator", null, 0, 0, 0);
        GameObject moonRotator = Make("MoonRotator", null, 0, 0, 0);
        Add<SnapshotControl>(null, "SnapshotControl", 0, 0, 0);
        // Sits 1 below the boat's origin, at the sea's height, and CameraAnimation is given its
        // transform.
        GameObject rocking = Make("RockingCube", boat, 0, -1, 0);
        Add<CameraAnimation>(boat, "CameraAnimation", 0, 0, 0).RockingCube = rocking.transform;
        DirtSphereRotate dirtRotate = Add<DirtSphereRotate>(boat, "DirtSphereRotate", 0, 0.5f, -2);
        dirtRotate.y = 1;
        dirtRotate.yspeed = 30;
        // The sphere is a child of the rotating object, so it turns with it.
        Add<DirtSphere>(dirtRotate.gameObject, "DirtSphere", 0, 0, 0);
        GameObject glow = Make("DeckLightGlow", lights, 0, 0, 0);
        Mesh(glow, zero, new Vector3(0.3f, 0.3f, 0.3f));
        // The glow is a child of the Lights object, next to the cabin light.
        glow.AddComponent<DisableRendererOnStart>();

        GameObject control = Make("GameControl", null, 0, 0, 0);
        GameControl game = control.AddComponent<GameControl>();
        game.ac_boat = boatAnimator;
        game.enableScreenshots = true;
        control.AddComponent<MouseInit>();
        control.AddComponent<DebugControl>().FogEnabled = true;
        QualityAutomator quality = control.AddComponent<QualityAutomator>();
        quality.enableQualityAutomator = true;
        // Frame-rate bounds of 30 to 100, with a switch threshold of 30 and a cutoff of 2
        // decreases.
        quality.minFrameRate = 30;
        quality.maxFrameRate = 100;
        quality.switchThreshold = 30;
        quality.timesDecreasedCutoff = 2;
        quality.PFXHeavyRain = rain;
        DayNightCycle night = control.AddComponent<DayNightCycle>();
        // A night lasts 12 minutes.
        night.nightLengthMinutes = 12;
        night.RenderFog = true;
        night.player = player;
        // The sun hangs 100 along the dusk rotator's z, so turning the rotator swings it around
        // the scene.
        night.sun = Make("Sun", duskRotator, 0, 0, 100);
        night.directionalLightGeneralAbove = Make("GeneralLightAbove", null, 0, 50, 0);
        night.directionalLightGeneralAbove.AddComponent<Light>().intensity = 0.2f;
        night.directionalLightBelow = Make("GeneralLightBelow", null, 0, -50, 0);
        night.directionalLightBelow.AddComponent<Light>();
        night.nightLengthTextMesh = Make("NightLengthText", boat, 0, 2, 5);
        night.duskSunRotator = duskRotator;
        night.dawnSunRotator = dawnRotator;
        // The dusk and dawn lights each sit 90 along their own rotator's z.
        night.duskLight = Make("DuskLight", duskRotator, 0, 0, 90);
        night.duskLight.AddComponent<Light>();
        night.dawnLight = Make("DawnLight", dawnRotator, 0, 0, 90);
        night.dawnLight.AddComponent<Light>();
        night.skySphere = sky;
        night.moonRotator = moonRotator;
        night.moonGlow = Make("MoonGlow", moonRotator, 0, 0, 80);
        night.moonGlow.AddComponent<Light>().intensity = 2;
        night.skyLight = Make("SkyLight", null, 0, 60, 0);
        night.skyLight.AddComponent<Light>();
        night.sunLight = Make("SunLight", null, 0, 60, 10);
        night.sunLight.AddComponent<Light>().color = new Color(0.2f, 0.2f, 0.4f, 1);
        // The dusk and dawn rotators get -20 and 20 and the moon's gets 150.
        night.duskRunRotatorRotation = -20;
        night.dawnSunRotatorRotation = 20;
        night.moonRotatorRotation = 150;
        night.dawnSkyLightColorSuppressionBiasRed = 2;
        night.dawnSkyLightColorSuppressionBiasGreen = 1.5f;
        night.dawnSkyLightColorSuppressionBiasBlue = 1;
        // The flicker is given the Lights object, parent of the cabin light and the deck glow.
        control.AddComponent<LightFlicker>().lightsChildren = lights;
        control.AddComponent<HandleController>();
    }
}
