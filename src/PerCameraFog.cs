using UnityEngine;

[RequireComponent(typeof (Camera))]
public class PerCameraFog : MonoBehaviour {

    // Sets fog for this camera only and restores the
    // previous fog state after it has rendered.

    private bool previousFogState;
    [SerializeField] private bool enableFog = true;

    /// <summary>
    /// RenderSettings.fog is global, so it is saved before this camera draws and restored after,
    /// keeping other cameras unaffected.
    /// </summary>
    private void OnPreRender() {
        previousFogState = RenderSettings.fog;
        RenderSettings.fog = enableFog;
    }

    private void OnPostRender() {
        RenderSettings.fog = previousFogState;
    }

}
