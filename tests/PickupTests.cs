/*
 * Covers holding, placing, examining and dropping a crate. Holding starts play and picks up the
 * crate with Use. While the crate is held, a ghost copy named Crate(Clone) shows where it would
 * land, outlined green where placement is allowed and red where it is not. Placing moves the crate
 * under Boat and destroys the ghost.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PickupTests
{
    static Scene Holding()
    {
        Scene scene = new Scene();
        scene.Play();
        scene.Run("look Crate\npress Use");
        return scene;
    }

    /// <summary>
    /// Reads the outline colour of the ghost's first material.
    /// </summary>
    static Color Outline(Scene scene)
    {
        return scene.Get<Renderer>("Crate(Clone)").materials[0].GetColor("_OutlineColor");
    }

    [Fact]
    public void CrateIsPickedUpPlacedAndTheBuoyTurned()
    {
        Scene scene = Holding();
        GameObject crate = scene["Crate"];
        // In hand, the crate sits at its heldPosition under the camera as a kinematic trigger, and
        // the right-click hint is shown.
        Assert.Same(scene["FirstPersonCharacter"].transform, crate.transform.parent);
        Assert.Equal(crate.GetComponent<HeldItemPosition>().heldPosition, crate.transform.localPosition);
        Assert.True(crate.GetComponent<Rigidbody>().isKinematic);
        Assert.True(crate.GetComponent<Collider>().isTrigger);
        Assert.Equal(1f, scene.Get<UnityEngine.UI.Text>("RightClick").alpha);

        // Looking at (0, 0, 3) puts the ghost on layer 15 as a trigger, 0.05 above that point.
        scene.Run("look 0 0 3\nframes 30");
        GameObject ghost = scene["Crate(Clone)"];
        Assert.Equal(15, ghost.layer);
        Assert.True(ghost.GetComponent<BoxCollider>().isTrigger);
        Assert.StartsWith("Ghost", ghost.GetComponent<Renderer>().materials[0].name);
        Assert.Equal(new Color(0, 1, 0, 1), Outline(scene));
        Assert.Equal(0f, (new Vector3(0, 0.05f, 3) - ghost.transform.position).magnitude, 3);

        // Holding Use while moving the mouse turns the ghost and disables the first-person
        // controller.
        scene.Run("down Use\naxis Mouse X 2\nframes 10");
        Assert.False(scene.Get<FirstPersonController>("Player").enabled);
        scene.Run("axis Mouse X 0\nup Use\nframes 30");
        // Once released, the crate lands at (0, 0, 3) turned to 60 degrees, comes under physics
        // and plays one impact sound.
        Assert.Same(scene["Boat"].transform, crate.transform.parent);
        Assert.Equal(0f, (new Vector3(0, 0, 3) - crate.transform.position).magnitude, 3);
        Assert.Equal(60f, crate.transform.eulerAngles.y, 2);
        Assert.False(crate.GetComponent<Rigidbody>().isKinematic);
        Assert.True(ghost == null);
        Assert.True(scene.Get<FirstPersonController>("Player").enabled);
        Assert.Equal(1, scene.Logged("FMOD start event:/Items/Impact"));

        scene.Run("look Buoy\ndown Mouse0\naxis Mouse X 1\nframes 3\naxis Mouse X 0\nup Mouse0");
        Assert.Equal(300f, scene["Buoy"].transform.localEulerAngles.y, 2);

        // Picking the crate up again puts it on layer 13.
        scene.Run("look Crate\npress Use");
        Assert.Same(scene["FirstPersonCharacter"].transform, crate.transform.parent);
        Assert.Equal(13, crate.layer);
    }

    [Fact]
    public void GhostShowsWhereItCantBePlacedAndRefuses()
    {
        Scene scene = Holding();
        // At (-1.2, 0, 2.5) the outline is red and Use keeps the crate in hand. Looking away and
        // back at (0, 0, 3) turns it green again.
        scene.Run("look -1.2 0 2.5\nframes 3");
        Assert.Equal(new Color(1, 0, 0, 1), Outline(scene));
        scene.Run("press Use\nframes 1");
        Assert.Same(scene["FirstPersonCharacter"].transform, scene["Crate"].transform.parent);
        scene.Run("look BottleWall\nframes 3\nlook 0 0 3\nframes 3");
        Assert.Equal(new Color(0, 1, 0, 1), Outline(scene));
    }

    [Fact]
    public void GhostOfAnItemWhoseOwnColliderIsABoxIsATrigger()
    {
        Scene scene = new Scene();
        GameObject crate = scene["Crate"];
        // Replaces the crate's MeshCollider with a child BoxCollider offset 0.25 forward, so the
        // ghost's box must still be a trigger and the red spot must still refuse.
        Object.DestroyImmediate(crate.GetComponent<MeshCollider>());
        GameObject body = new GameObject("CrateBody");
        body.transform.parent = crate.transform;
        body.transform.localPosition = new Vector3(0, 0, 0.25f);
        body.transform.localEulerAngles = Vector3.zero;
        body.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        scene.Play();
        scene.Run("look Crate\npress Use\nlook -1.2 0 2.5\nframes 3");
        Assert.True(scene["Crate(Clone)"].GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new Color(1, 0, 0, 1), Outline(scene));
    }

    [Fact]
    public void UseWithTheScrollAfterAPlacementPlacesNothing()
    {
        Scene scene = Holding();
        // After the crate is placed and the scroll taken, Use while looking elsewhere keeps the
        // scroll and logs no exception.
        scene.Run("look 0 0 3\nframes 30\npress Use\nlook PaperCollider\npress Use\nlook 0.5 0 1.5\nframes 2\npress Use");
        Assert.Same(scene["FirstPersonCharacter"].transform, scene["PaperScroll"].transform.parent);
        Assert.Equal(0, scene.Logged("Exception"));
    }

    [Fact]
    public void ExaminedItemTurnsAndGoesBackToTheHand()
    {
        Scene scene = Holding();
        GameObject crate = scene["Crate"];
        // Holding Mouse1 moves the crate to ExaminePosition, where the mouse turns it and blur is
        // on. Releasing puts it back at heldPosition, resets the turn, turns blur off and swaps
        // the right-click hint for the rotation hint.
        scene.Run("down Mouse1\naxis Mouse X 1\nframes 3\naxis Mouse X 0");
        Assert.Same(scene["ExaminePosition"].transform, crate.transform.parent);
        Assert.NotEqual(0f, scene["ExaminePosition"].transform.localEulerAngles.y);
        Assert.True(scene.Get<Blur>("FirstPersonCharacter").enabled);
        scene.Run("up Mouse1\nlook 0 0 3\nframes 1");
        Assert.Same(scene["FirstPersonCharacter"].transform, crate.transform.parent);
        Assert.Equal(crate.GetComponent<HeldItemPosition>().heldPosition, crate.transform.localPosition);
        Assert.Equal(Vector3.zero, scene["ExaminePosition"].transform.localEulerAngles);
        Assert.False(scene.Get<Blur>("FirstPersonCharacter").enabled);
        Assert.Equal(0f, scene.Get<UnityEngine.UI.Text>("RightClick").alpha);
        Assert.Equal(1f, scene.Get<UnityEngine.UI.Text>("Rotation").alpha);
    }

    [Fact]
    public void ImpactsWithinTimeBetweenSoundsStayQuiet()
    {
        Scene scene = Holding();
        scene.Run("look 0 0 3\nframes 30\npress Use\nframes 5");
        Transform crate = scene["Crate"].transform;
        // Lifting the crate to 0.3 soon after placement adds no second impact sound within 20
        // frames, but a second lift followed by 60 frames brings the count to two.
        crate.position = new Vector3(0, 0.3f, 3);
        scene.Run("frames 20");
        Assert.Equal(1, scene.Logged("FMOD start event:/Items/Impact"));
        crate.position = new Vector3(0, 0.3f, 3);
        scene.Run("frames 60");
        Assert.Equal(2, scene.Logged("FMOD start event:/Items/Impact"));
    }
}
