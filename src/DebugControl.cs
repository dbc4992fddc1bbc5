using UnityEngine;

public class DebugControl : MonoBehaviour
{
	public bool FogEnabled;

	// Use this for initialization
	void Start ()
    {
        // DayNightCycle.Start also writes RenderSettings.fog, and whichever Start runs later
        // decides it.
        RenderSettings.fog = FogEnabled;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
