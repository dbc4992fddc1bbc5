/*
 * Checks time-driven scene behaviour: the night cycle of sky, lights, fog and sun and moon
 * rotators, quality changes that follow the frame rate, flickering lights, the floor and berth
 * camera height, and a set of small per-frame scripts. Time passes through fps and frame counts,
 * so at fps 10, 2400 frames are 240 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NightTests
{
    static Color Sky(Scene scene)
    {
        return scene.Get<Renderer>("SkySphere").material.color;
    }

    /// <summary>
    /// Sums the absolute red, green and blue differences and allows 0.02 in total, ignoring alpha.
    /// Color32 values convert to the 0 to 1 range, so one step out of 255 costs about 0.004.
    /// </summary>
    static void Near(Color expected, Color actual)
    {
        Assert.InRange(System.Math.Abs(expected.r - actual.r) + System.Math.Abs(expected.g - actual.g) + System.Math.Abs(expected.b - actual.b), 0, 0.02f);
    }

    static float Light(Scene scene, string name)
    {
        return scene.Get<Light>(name).intensity;
    }

    [Fact]
    public void NightGoesFromDuskToMidnightAndBackToDawn()
    {
        Scene scene = new Scene();
        scene.Play();
        // At 240 seconds the sky is at its midnight colour, with GeneralLightAbove at 0.01 and
        // black fog.
        scene.Run("fps 10\nframes 2400");
        Near(new Color32(20, 20, 30, 255), Sky(scene));
        Assert.Equal(0.01f, Light(scene, "GeneralLightAbove"), 3);
        Near(new Color(0, 0, 0, 1), RenderSettings.fogColor);

        // At 730 seconds the scene is back at its dawn-end values for sky, sun, moon, fog and
        // rotators.
        scene.Run("frames 4900");
        Near(new Color32(88, 120, 142, 255), Sky(scene));
        Near(new Color(1, 0.35f, 0, 1), scene.Get<Light>("SunLight").color);
        Assert.Equal(0f, Light(scene, "MoonGlow"), 3);
        Assert.Equal(0.2f, Light(scene, "GeneralLightAbove"), 3);
        Assert.Equal(0.02f, RenderSettings.fogDensity, 3);
        Near(new Color(0.17f, 0.12f, 0.09f, 1), RenderSettings.fogColor);
        Assert.Equal(340f, scene["DuskSunRotator"].transform.eulerAngles.x, 1);
        Assert.Equal(20f, scene["DawnSunRotator"].transform.eulerAngles.x, 1);
        Assert.Equal(0f, (Quaternion.Euler(150, 0, 0) * Vector3.forward - scene["MoonRotator"].transform.forward).magnitude, 2);
    }

    [Fact]
    public void NightsThreePhases()
    {
        Scene scene = new Scene();
        scene.Play();
        // At 120 seconds each value is halfway between its ends: (88 + 20) / 2 = 54, (120 + 20) /
        // 2 = 70, (142 + 30) / 2 = 86, and the light is (0.2 + 0.01) / 2 = 0.105.
        scene.Run("fps 10\nframes 1200");
        Near(new Color32(54, 70, 86, 255), Sky(scene));
        Assert.Equal(0.105f, Light(scene, "GeneralLightAbove"), 2);
        Assert.Equal(350f, scene["DuskSunRotator"].transform.eulerAngles.x, 1);

        // Between 250 and 470 seconds the sky and fog hold still, which is the middle phase.
        scene.Run("frames 1300");
        Color midnight = Sky(scene);
        float fog = RenderSettings.fogDensity;
        scene.Run("frames 2200");
        Assert.Equal(midnight, Sky(scene));
        Assert.Equal(fog, RenderSettings.fogDensity);
        Assert.Equal(0f, scene["DawnSunRotator"].transform.eulerAngles.x, 1);

        // At 600 seconds dawn is halfway: the sky is at the midpoint colour again and the dawn
        // rotator has gone from 0 to 10 of its 20 degrees.
        scene.Run("frames 1300");
        Near(new Color32(54, 70, 86, 255), Sky(scene));
        Assert.Equal(1f, Light(scene, "MoonGlow"), 1);
        Assert.Equal(10f, scene["DawnSunRotator"].transform.eulerAngles.x, 1);
    }

    [Fact]
    public void QualityFollowsTheFrameRate()
    {
        Scene scene = new Scene();
        scene.Play();
        ParticleSystem rain = scene.Get<ParticleSystem>("Rain");
        // Thirty frames at fps 20 leave quality at 5, and the 31st drops it to 4. Another 31
        // frames drop it to 3, with rain cut to 7500 particles and 750 emission. Thirty-one frames
        // at fps 200 bring it back to 4 and 10000 particles.
        scene.Run("fps 20\nframes 30");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        scene.Run("frames 1");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        scene.Run("frames 31");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(7500, rain.maxParticles);
        Assert.Equal(750, rain.emissionRate);
        scene.Run("fps 200\nframes 31");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(10000, rain.maxParticles);
    }

    [Fact]
    public void AutomatorCountsOnlyUnbrokenRunsInGameAndLocksAfterTheCutoff()
    {
        Scene scene = new Scene();
        // Slow frames before Play do not count.
        scene.Run("fps 20\nframes 40\nfps 60");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        scene.Play();
        // One fast frame breaks the run, so two 30-frame runs leave the level at 5.
        scene.Run("fps 20\nframes 30\nfps 60\nframes 1\nfps 20\nframes 30");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        // Another 63 frames extend the run to 93 = 3 × 31, which gives three drops from 5 to 2.
        // After that the level is locked and fast frames do not raise it.
        scene.Run("frames 63");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        scene.Run("fps 200\nframes 100");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(scene.Get<QualityAutomator>("GameControl").qualityLevelLocked);
    }

    [Fact]
    public void LightsFlickerSixTimesThenStayOn()
    {
        Scene scene = new Scene();
        scene.Play();
        GameObject lights = scene["Lights"];
        // After 10.5 seconds the lights toggle six times over the next 1500 frames, 0.8 to 2.02
        // seconds apart, and end on.
        scene.Run("sleep 10.5");
        List<float> toggles = new List<float>();
        for (int frame = 0; frame < 1500; frame++)
        {
            bool was = lights.activeSelf;
            scene.Run("frames 1");
            if (lights.activeSelf != was)
                toggles.Add(Time.time);
        }
        Assert.Equal(6, toggles.Count);
        for (int i = 1; i < toggles.Count; i++)
            Assert.InRange(toggles[i] - toggles[i - 1], 0.8f, 2.02f);
        Assert.True(lights.activeSelf);
    }

    [Fact]
    public void PlayerStandsOnTheFloorAndTheBerthLowersTheCamera()
    {
        Scene scene = new Scene();
        scene.Play();
        // Placed 0.5 too high, the player settles at height 1 on the Deck floor.
        scene.Run("goto 1 1.5 1\nframes 1");
        Assert.Equal(1f, scene["Player"].transform.position.y, 3);
        Assert.Same(scene["Deck"].transform, scene.Get<SnapshotControl>("SnapshotControl").floor);

        // In the berth the camera drops from 2.1 to 1.8. Further in, the water renderer is
        // switched off, and both come back at the origin.
        scene.Run("goto -4 1 -3.5\nframes 40");
        Assert.Equal(new Vector3(0, 1.8f, 0), scene["FirstPersonCharacter"].transform.localPosition);
        scene.Run("goto -4 1 -5.75\nframes 1");
        Assert.False(scene.Get<Renderer>("Water").enabled);
        scene.Run("goto 0 1 0\nframes 60");
        Assert.True(scene.Get<Renderer>("Water").enabled);
        Assert.Equal(new Vector3(0, 2.1f, 0), scene["FirstPersonCharacter"].transform.localPosition);
    }

    /// <summary>
    /// Records whether fog is on while the camera it is attached to renders.
    /// </summary>
    class FogProbe : MonoBehaviour
    {
        public bool fogWhileRendering;

        void OnPreRender()
        {
            fogWhileRendering = RenderSettings.fog;
        }
    }

    [Fact]
    public void SmallScriptsDoTheirPart()
    {
        Scene scene = new Scene();
        scene.Play();
        FogProbe probe = scene["FirstPersonCharacter"].AddComponent<FogProbe>();
        // Fog is off outside rendering, yet the probe sees it on during the camera's render, and
        // it is off again afterwards.
        RenderSettings.fog = false;
        scene["RockingCube"].transform.eulerAngles = new Vector3(0, 0, 2);
        scene["Player"].transform.eulerAngles = new Vector3(0, 90, 0);
        scene.Run("send NetControl ToggleNetArmPole\nframes 60");

        Assert.True(probe.fogWhileRendering);
        Assert.False(RenderSettings.fog);
        // The camera animation follows the rocking cube's z angle of 2, and the head collider
        // keeps zero rotation.
        Assert.Equal(2f, scene["CameraAnimation"].transform.eulerAngles.z, 1);
        Assert.Equal(Vector3.zero, scene["HeadCollider"].transform.eulerAngles);
        Assert.InRange(scene["DirtSphereRotate"].transform.eulerAngles.y, 90f, 270f);
        Assert.InRange(scene["DirtSphere"].transform.eulerAngles.y, 0f, 5f);
        Assert.NotEqual(0f, scene["NetArmPole"].transform.eulerAngles.y);
        float pulley = scene["NetArmPulleyBase"].transform.eulerAngles.y;
        Assert.True(pulley < 1 || pulley > 359);
        Assert.InRange((scene["Net"].transform.position - scene["NetPFXPosition"].transform.position).magnitude, 0, 0.05f);
        Assert.False(scene.Get<Renderer>("DeckLightGlow").enabled);
    }
}
