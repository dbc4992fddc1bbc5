/*
 * Keeps the cursor locked and hidden. R toggles boat rocking, and F4 saves numbered screenshots
 * when enabled.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
	public bool disableRocking = false;
    public Animator ac_boat;

    [Header("Debug Stuff")]
    public bool enableScreenshots;
    int screenshotNumber = 0;

	// Use this for initialization
	void Start ()
    {
		LockCursor();
	}
	
	// Update is called once per frame
	void Update () 
	{

        // Re-locks the cursor on any key press, restoring the lock if something released it.
        if (Input.anyKeyDown)
        {
            LockCursor();
        }

        // The R key flips the field and writes the same value to the animator's "disableRocking"
        // bool, keeping the two in step.
        if (Input.GetKeyDown(KeyCode.R))
		{
			if (disableRocking) 
			{
				disableRocking = false;
                ac_boat.SetBool("disableRocking", false);
			}
			else
			{
				disableRocking = true;
                ac_boat.SetBool("disableRocking", true);
			}
		}

        if(Input.GetKeyDown(KeyCode.F4) && enableScreenshots)
        {
            Debug.Log("Capture Screenshot 'TrawlScreenshot_" + screenshotNumber + ".png'");
            // The path is relative and the counter starts at 0, so names run
            // TrawlScreenshot_0.png, _1.png and so on.
            Application.CaptureScreenshot("Trawl Screenshots/TrawlScreenshot_" + screenshotNumber + ".png");
            screenshotNumber += 1;
        }
    }

    //hide cursor
    void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
