/*
 * Exercises the net rig. NetControl messages drop and raise it, NetEvents messages report where
 * the net is, the NetHandle drag swings the arm, and opening the bottom releases a caught item.
 * Each action has a precondition: raising needs the extended event, dropping needs the arm at 0,
 * and opening needs the arm swung out. Catches come from a pool kept in PlayerPrefs under
 * SAVE_NET_DATA.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class NetTests
{
    /// <summary>
    /// Mouse X 5 held for 12 frames swings the handle to 60, so the arm sits at 360 - 60 = 300
    /// degrees on z.
    /// </summary>
    const string DragOut = "look NetHandle\ndown Mouse0\naxis Mouse X 5\nframes 12\naxis Mouse X 0\nup Mouse0";

    [Fact]
    public void NetRigDropsRaisesCatchesAndOpens()
    {
        Scene scene = new Scene();
        scene.Play();
        NetControl net = scene.Get<NetControl>("NetControl");

        // Dropping unwinds the winch at -3 and tweens the arm pole handle, and the extended event
        // stops the winch.
        scene.Run("send NetControl DropNet\nframes 2");
        Assert.True(net.netDropped);
        Assert.Equal(-3f, net.WinchRotateSpeed);
        Assert.NotNull(scene.Get<iTween>("NetArmPoleHandle"));
        Assert.Equal(1, scene.Logged("FMOD one-shot event:/Winch/Unwind"));
        Assert.NotEqual(new Vector3(3.5f, 1.4f, 1), scene["WinchToPulley"].transform.localPosition);
        scene.Run("send NetEvents Event_NetEntersWater\nsend NetEvents Event_NetExtended");
        Assert.True(net.NetExtended);
        Assert.Equal(0f, net.WinchRotateSpeed);

        scene.Run("press I");
        Transform caught = null;
        foreach (Transform child in scene["ItemSpawnPoint"].transform)
            caught = child;
        Assert.Contains(caught.gameObject, scene.Get<NetControl>("NetControl").Objects.ConvertAll(o => scene[o.name]));
        Assert.Equal(scene["ItemSpawnPoint"].transform.position, caught.position);
        Assert.True(net.BellInstance.playing);

        scene.Run("send NetControl RaiseNet\nframes 1");
        Assert.False(net.netDropped);
        Assert.Equal(3f, net.WinchRotateSpeed);
        scene.Run("send NetEvents Event_NetEmergesFromWater\nsend NetEvents Event_NetRetracted\nframes 1");
        Assert.True(net.NetRetracted);
        Assert.True(scene.Get<NetEvents>("NetEvents").netDrip.isPlaying);

        scene.Run(DragOut);
        Assert.Equal(60f, scene.Get<NetHandle>("NetHandle").netPosition);
        Assert.Equal(300f, scene["NetArmPole"].transform.localEulerAngles.z, 2);
        // Opening the bottom with the arm out drops the catch onto the boat, stops the bell,
        // counts the item and shows its name on the radio text.
        scene.Run("look NetCollider\npress Use\nframes 90");
        Assert.True(scene["NetBottomOpen"].activeSelf);
        Assert.Same(scene["Boat"].transform, caught.parent);
        Assert.False(caught.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(caught.position.y, -0.15f, 0.01f);
        Assert.False(net.BellInstance.playing);
        Assert.Equal(1, scene.Get<RadioControl>("NetControl").itemsCollected);
        Assert.InRange(scene.Get<RadioControl>("NetControl").radioTime, 1.4f, 1.6f);
        Assert.Equal(caught.name + "... ", scene.Get<UnityEngine.UI.Text>("topText").text);
        scene.Run("press Use");
        Assert.False(scene["NetBottomOpen"].activeSelf);
    }

    [Fact]
    public void HandleTurnsTheArmBetweenZeroAndNinety()
    {
        Scene scene = new Scene();
        scene.Play();
        NetHandle handle = scene.Get<NetHandle>("NetHandle");
        FirstPersonController controller = scene.Get<FirstPersonController>("Player");

        // Thirty frames at Mouse X 5 would reach 150, so the handle clamps at 90 and the arm at
        // 270. While dragging, walking stops, the view is slowed and the player does not turn.
        scene.Run("look NetHandle\ndown Mouse0\naxis Mouse X 5\nframes 30");
        Assert.Equal(90f, handle.netPosition);
        Assert.Equal(270f, scene["NetArmPole"].transform.localEulerAngles.z, 2);
        Assert.Equal(0f, controller.m_WalkSpeed);
        Assert.Equal(0.25f, controller.cameraSensitivity);
        Assert.Equal(0f, scene["Player"].transform.eulerAngles.y);
        Assert.InRange(handle.dragTimer, 0.45f, 0.55f);
        scene.Run("axis Mouse X -5\nframes 30");
        Assert.Equal(0f, handle.netPosition);
        Assert.Equal(0f, scene["NetArmPole"].transform.localEulerAngles.z, 2);
        scene.Run("axis Mouse X 0\nup Mouse0\nframes 1");
        Assert.Equal(2f, controller.m_WalkSpeed);

        // While the net is dropped, the handle does not move.
        scene.Run("send NetControl DropNet\n" + DragOut);
        Assert.Equal(0f, handle.netPosition);
    }

    [Fact]
    public void DropRaiseAndOpenKeepToTheirConditions()
    {
        Scene scene = new Scene();
        scene.Play();
        NetControl net = scene.Get<NetControl>("NetControl");

        scene.Run("send NetControl RaiseNet");
        Assert.Equal(0f, net.WinchRotateSpeed);
        scene.Run("send NetControl ToggleNetOpen");
        Assert.False(scene["NetBottomOpen"].activeSelf);

        scene.Run(DragOut + "\nsend NetControl DropNet");
        Assert.False(net.netDropped);
        scene.Run("send NetControl ToggleNetOpen");
        Assert.True(scene["NetBottomOpen"].activeSelf);
        Assert.Equal(0, scene.Get<RadioControl>("NetControl").itemsCollected);
        scene.Run("send NetControl ToggleNetOpen");
        Assert.False(scene["NetBottomOpen"].activeSelf);

        // Dragging back to 0 allows the drop, but an immediate RaiseNet is refused until the
        // extended event arrives.
        scene.Run("look NetHandle\ndown Mouse0\naxis Mouse X -5\nframes 12\naxis Mouse X 0\nup Mouse0\nsend NetControl DropNet\nsend NetControl RaiseNet");
        Assert.True(net.netDropped);
        scene.Run("send NetControl DropNet\nsend NetEvents Event_NetExtended\nsend NetControl RaiseNet");
        Assert.False(net.netDropped);
    }

    /// <summary>
    /// Spawns an item, reads its name, then opens and closes the net so the item lands. Callers set
    /// netPosition to 60 first so that opening is allowed.
    /// </summary>
    static string Catch(Scene scene)
    {
        scene.Run("press I");
        string name = null;
        foreach (Transform child in scene["ItemSpawnPoint"].transform)
            name = child.name;
        scene.Run("send NetControl ToggleNetOpen\nsend NetControl ToggleNetOpen\nframes 1");
        return name;
    }

    [Fact]
    public void CatchPoolGivesEachOnceThenRefillsAndIsSaved()
    {
        Scene scene = new Scene();
        scene.Play();
        scene.Get<NetHandle>("NetHandle").netPosition = 60;
        string first = Catch(scene);
        // Counting '0' characters shows that one catch leaves two of them in the saved pool
        // string.
        Assert.Equal(2, PlayerPrefs.GetString("SAVE_NET_DATA").Split('0').Length - 1);

        Scene again = new Scene(scene.Home);
        again.Play();
        again.Get<NetHandle>("NetHandle").netPosition = 60;
        string second = Catch(again), third = Catch(again);
        // Three catches across two sessions are all different, and after the third the string is
        // back to "000".
        Assert.Equal(3, new System.Collections.Generic.HashSet<string> { first, second, third }.Count);
        Assert.Equal("000", PlayerPrefs.GetString("SAVE_NET_DATA"));
        Assert.Contains(Catch(again), new[] { first, second, third });
        Assert.Equal("found", PlayerPrefs.GetString(first));

        // A two-character saved value is replaced with "000" when a new scene starts.
        PlayerPrefs.SetString("SAVE_NET_DATA", "11");
        new Scene(scene.Home);
        Assert.Equal("000", PlayerPrefs.GetString("SAVE_NET_DATA"));
    }
}
