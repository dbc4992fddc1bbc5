/*
 * Checks the anchor lever by scripting a grab and a downward mouse pull through Scene.Run. It then
 * reads the lever, the menu, the animator, the sound log, the player and the hint text. The first
 * test follows one full drop and the release, and the second checks direction, sound count, return
 * speed and a second pull.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class AnchorTests
{
    const string Grab = "look AnchorHandle\ndown Mouse0";

    [Fact]
    public void PullingTheLeverDropsTheAnchor()
    {
        Scene scene = new Scene();
        scene.Play();
        AnchorLever lever = scene.Get<AnchorLever>("AnchorHandle");

        // Five frames of Mouse Y -1.6 take _where to -40, which the lever model shows as +40 on
        // its local x angle.
        scene.Run(Grab + "\naxis Mouse Y -1.6\nframes 5");
        Assert.Equal(-40f, lever._where, 3);
        Assert.Equal(40f, scene["AnchorLever"].transform.localEulerAngles.x, 2);
        Assert.Equal(Menu.MenuStates.FadeOut, scene.Get<Menu>("Menu").menuState);
        Assert.Equal(1, scene.Logged("FMOD one-shot event:/Anchor/Lever"));
        Assert.True(scene.Get<Animator>("Anchor").parameters.ContainsKey("DropAnchor"));
        Assert.True(scene.Get<PlayerMovement>("Player")._anchorHandleActive);
        Assert.Equal(0f, scene.Get<FirstPersonController>("Player").m_WalkSpeed);
        Assert.Equal(0.25f, scene.Get<FirstPersonController>("Player").cameraSensitivity);
        Assert.Equal(1f, scene.Get<UnityEngine.UI.Text>("AnchorText").alpha);

        scene.Run("axis Mouse Y 0\nup Mouse0\nframes 600");
        Assert.InRange(lever._where, -0.1f, 0.1f);
        Assert.False(scene.Get<PlayerMovement>("Player")._anchorHandleActive);
        Assert.Equal(0f, scene.Get<UnityEngine.UI.Text>("AnchorText").alpha);
    }

    [Fact]
    public void LeverMovesOnlyDownReturnsAtResetSpeedAndSoundsOnce()
    {
        Scene scene = new Scene();
        scene.Play();
        AnchorLever lever = scene.Get<AnchorLever>("AnchorHandle");

        // Pushing up leaves the lever at 0, so only a downward pull moves it.
        scene.Run(Grab + "\naxis Mouse Y 1\nframes 5");
        Assert.Equal(0f, lever._where);
        scene.Run("axis Mouse Y -1.6\nframes 5\naxis Mouse Y 0\nframes 30");
        Assert.Equal(1, scene.Logged("FMOD one-shot event:/Anchor/Lever"));
        scene.Run("up Mouse0\nframes 60");
        // The same pull reached -40, so 60 frames after release bring the lever back 5 degrees to
        // -35.
        Assert.Equal(-35f, lever._where, 1);

        // After the lever has returned, a second grab and full pull from another spot leave it
        // within 0.1 of zero and the handle inactive.
        scene.Run("frames 600\ngoto 0 1 -3\nframes 1\n" + Grab + "\naxis Mouse Y -1.6\nframes 5\naxis Mouse Y 0\nup Mouse0");
        Assert.InRange(lever._where, -0.1f, 0.1f);
        Assert.False(scene.Get<PlayerMovement>("Player")._anchorHandleActive);
    }
}
