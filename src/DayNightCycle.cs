using UnityEngine;

/// <summary>
/// Runs one night of nightLengthMinutes in three equal phases. Dusk runs while more than two thirds
/// remain, dawn runs in the last third, and nothing changes in between.
/// </summary>
public class DayNightCycle : MonoBehaviour {

    public GameObject sun;
    public GameObject directionalLightGeneralAbove;            //This is the general directional light cast down on everything
    public GameObject directionalLightBelow;            //This is the general directional light cast up at everything

    public float nightLengthMinutes;
    float nightLengthSeconds;                   //How long are we in night phase. (3 Phases lumped during ITween Update)
    public float timeUntilDawn;                        //Counts down to dawn.

    public GameObject nightLengthTextMesh;              //The 3D text indicating how much time passes until dawn.

    public GameObject player;

    float nightPhaseLength;                     //Used to control day night lights.
    float duskPhaseLength;                      //Used to control dusk lights.
    float dawnPhaseLength;                      //Used to control dawn lights.
    float dawnLightStartPosY = 270;             //270
    float dawnLightEndPosY = 93f;               //93

    public GameObject duskSunRotator;
	public GameObject dawnSunRotator;
	public GameObject duskLight;                //The light parented to the duskSunRotator GameObject.
    public GameObject dawnLight; 
    public GameObject skySphere;

    public GameObject moonRotator;              //The moon rotator.
    public GameObject moonGlow;                 //The glow surrounding the moon.

    float skysphereRotationDusk;

    public float dawnSunRotatorRotation;
    public float duskRunRotatorRotation;
    public float moonRotatorRotation;

    #region Skysphere Values
    Color32 duskSkyColor;                 //Skysphere color, 0 - 240
    Color32 midnightSkyColor;             //Skysphere night color, 241 - 480
    Color32 dawnSkyColor;                 //Skysphere color, 481 - 720.

    #endregion

    Color skyColor;

    #region Sky Light Variables
    public GameObject skyLight;                 //The glow surrounding the sky.
    public GameObject sunLight;                 //The glow surrounding the sun.

    Color duskSkyLightColor;
    Color midnightSkyLightColor;
    Color dawnSkyLightColor;

    Color midnightSunLightColor;
    Color dawnSunLightColor;
    #endregion

    public float dawnSkyLightColorSuppressionBiasRed;
    public float dawnSkyLightColorSuppressionBiasBlue;
    public float dawnSkyLightColorSuppressionBiasGreen;

    #region Fog Variables
    public bool RenderFog;

    Color duskFogColor = new Color(0.17f, 0.09f, 0.09f, 1.0f);
    Color midnightFogColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    Color dawnFogColor = new Color(0.17f, 0.12f, 0.09f, 1.0f);
    #endregion

	// Use this for initialization
	void Start () 
    {
            //Turn Fog on and off.
        if(RenderFog)
        {
            RenderSettings.fog = true;
        }
        else
        {
            RenderSettings.fog = false;
        }

        // For example, 12 minutes gives 720 seconds and three phases of 240 seconds each.
        nightLengthSeconds = nightLengthMinutes * 60;       //Set nightLengthSeconds.
        timeUntilDawn = nightLengthSeconds;

        #region Light Setup.

        // The dusk and dawn counters each start at one full phase and count down during their own
        // phase only.
        nightPhaseLength = nightLengthSeconds / 3;      //Set the day night Dusk Dawn phases.
        duskPhaseLength = nightPhaseLength;
        dawnPhaseLength = nightPhaseLength;

        duskSkyColor = new Color32(88, 120, 142, 255);
        midnightSkyColor = new Color32(20, 20, 30, 255);
        dawnSkyColor = new Color32(88, 120, 142, 255);

        duskSkyLightColor = new Color(0.44f, 0.44f, 0.44f, 1.0f);
        midnightSkyLightColor = new Color(0.18f, 0.34f, 0.37f, 1f);             //midnight skylight color.
        dawnSkyLightColor = new Color(0.44f, 0.44f, 0.44f, 1f);

        midnightSunLightColor =sunLight.GetComponent<Light>().color;
        dawnSunLightColor = new Color32(255, 60, 0, 255);

        #endregion

        // The dusk sun turns over the first third. The dawn sun waits two thirds, then turns over
        // the last third. The moon turns across the whole night. All three are linear.
        iTween.RotateTo(duskSunRotator, iTween.Hash("x", duskRunRotatorRotation, "time", nightPhaseLength, "easeType", "linear"));
        iTween.RotateTo(dawnSunRotator, iTween.Hash("x", dawnSunRotatorRotation, "time", nightPhaseLength, "easeType", "linear", "delay", nightPhaseLength*2));

        iTween.RotateTo(moonRotator, iTween.Hash("x", moonRotatorRotation, "time", nightLengthSeconds, "easeType", "linear"));
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Dividing by 1.5 gives two thirds of the night, so with 720 seconds dusk runs while more
        // than 480 remain.
        if (timeUntilDawn > nightLengthSeconds / (3.0f / 2.0f))
        {
            duskPhaseLength -= Time.deltaTime * 1;
            // The lerp factor falls from 1 to 0 across dusk, so every value moves from its dusk
            // setting to its midnight setting.
            skyColor = Color32.Lerp(midnightSkyColor, duskSkyColor, duskPhaseLength / nightPhaseLength);    //Set the color of the skysphere at dusk.

            skySphere.GetComponent<Renderer>().material.color = skyColor;           //Set the skysphere color.

            #region Diminish Skylight

            Color skyLightColor;
            skyLightColor.r = Mathf.Lerp(midnightSkyLightColor.r, duskSkyLightColor.r, duskPhaseLength / nightPhaseLength);         //Control the dusk phase of the skylight.
            skyLightColor.g = Mathf.Lerp(midnightSkyLightColor.g, duskSkyLightColor.g, duskPhaseLength / nightPhaseLength);
            skyLightColor.b = Mathf.Lerp(midnightSkyLightColor.b, duskSkyLightColor.b, duskPhaseLength / nightPhaseLength);
            skyLightColor.a = 1.0f;

            skyLight.GetComponent<Light>().color = skyLightColor;

            #endregion

            #region Diminish General Lighting

            // General light falls from 0.2 to 0.01 over dusk.
            float newIntensity = Mathf.Lerp(1.0f / 100.0f, .2f, duskPhaseLength / nightPhaseLength);        //Lower the general lighting.
            directionalLightGeneralAbove.GetComponent<Light>().intensity = newIntensity;

            #endregion

            // Uses the whole-night fraction, not the phase fraction, so density goes from 0.02 up
            // to about 0.0267 when dusk ends.
            RenderSettings.fogDensity = Mathf.Lerp(.04f, 0.02f, timeUntilDawn / nightLengthSeconds);

            RenderSettings.fogColor = Color.Lerp(midnightFogColor, duskFogColor, duskPhaseLength / nightPhaseLength);
        }

        // In the last third the factor falls from 1 to 0, moving from midnight values to dawn
        // values.
        if(timeUntilDawn < nightPhaseLength)
        {
            dawnPhaseLength -= Time.deltaTime * 1;

            skyColor = Color32.Lerp(dawnSkyColor, midnightSkyColor, dawnPhaseLength / nightPhaseLength);    //Set the color of the skysphere at dawn.
            skySphere.GetComponent<Renderer>().material.color = skyColor;           //Set the skysphere color.

            if (timeUntilDawn > 0)
            {
                #region Skylight
                Color skyLightColor;
                // The bias scales the factor, and Mathf.Lerp clamps it to 0..1. With a bias of 2,
                // a channel stays at its midnight value until half the phase is left.
                skyLightColor.r = Mathf.Lerp(dawnSkyLightColor.r, midnightSkyLightColor.r, (dawnPhaseLength * dawnSkyLightColorSuppressionBiasRed) / (nightPhaseLength));         //Control the dawn phase of the skylight.
                skyLightColor.g = Mathf.Lerp(dawnSkyLightColor.g, midnightSkyLightColor.g, (dawnPhaseLength * dawnSkyLightColorSuppressionBiasGreen) / (nightPhaseLength));
                skyLightColor.b = Mathf.Lerp(dawnSkyLightColor.b, midnightSkyLightColor.b, (dawnPhaseLength * dawnSkyLightColorSuppressionBiasBlue) / (nightPhaseLength));
                skyLightColor.a = 1.0f;
                skyLight.GetComponent<Light>().color = skyLightColor;

                Debug.Log("dawnSkyLightColor = " + skyLight.GetComponent<Light>().color);
                Debug.Log("dawnPhaseLength = " + dawnPhaseLength +    ", nightPhaseLength = " +   nightPhaseLength);
                #endregion 
            }
            #region Sun Light

            // Only the green channel of the orange dawn colour changes, from 0 up to 0.35, and it
            // stops updating once the counter reaches 0.
            if (dawnPhaseLength > 0)
            {
                dawnSunLightColor.g = Mathf.Lerp(0.35f, 0, (dawnPhaseLength / nightPhaseLength));
                sunLight.GetComponent<Light>().color = dawnSunLightColor;
            }

            #endregion

            #region Moon Light

            float newMoonIntensity = moonGlow.GetComponent<Light>().intensity;           //Lower moon intensity as the sky gets lighter.
            // timeUntilDawn / nightPhaseLength is 1 when dawn starts and 0 at dawn, so the moon
            // fades from 2 to 0.
            newMoonIntensity = Mathf.Lerp(0.0f, 2.0f, (timeUntilDawn / nightPhaseLength));

            moonGlow.GetComponent<Light>().intensity = newMoonIntensity;       //Set the new moon intensity.

            #endregion

            #region Raise General Lighting

            float newIntensity = Mathf.Lerp(.2f, 1.0f / 100.0f, dawnPhaseLength / nightPhaseLength);        //Raise the general lighting.
            directionalLightGeneralAbove.GetComponent<Light>().intensity = newIntensity;

            #endregion

            // Starts near 0.0267, matching the end of dusk, and thins back to 0.02 at dawn.
            RenderSettings.fogDensity = Mathf.Lerp(0.02f, .04f, timeUntilDawn / nightLengthSeconds);

            RenderSettings.fogColor = Color.Lerp(dawnFogColor, midnightFogColor, dawnPhaseLength / nightPhaseLength);
        }

        if(timeUntilDawn > nightPhaseLength && timeUntilDawn < nightLengthSeconds / (3.0f / 2.0f))         //Average Day
        {
        }

        // Once the timer reaches 0 it stays there, so the dawn branch keeps running and its
        // factors go negative. Lerp clamps these.
        if (timeUntilDawn > 0)
        {
            timeUntilDawn -= Time.deltaTime;                //Count down to dawn.
        }
        else
        {
            timeUntilDawn = 0;
        }
	}

}
