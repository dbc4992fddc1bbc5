/*
 * Turns a lever as the player drags the mouse downward while holding the left button on it. Once
 * the lever passes 35 degrees, it starts the menu fade-out, the anchor sound and the drop-anchor
 * animation. Update takes input only while `_bActive` is set. A click whose ray hits this object
 * sets it, and releasing the button clears it. Each change is reported through
 * FireToggleHandleEvent and mirrored into `PlayerMovement._anchorHandleActive`.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnchorLever : ToggleUseItem
{
    private Transform anchorLever;

    private Vector3 _targetAngle;
    /// <summary>
    /// Running lever angle in degrees, relative to where it started; every rotation applied to
    /// `anchorLever` is also added here.
    /// </summary>
    public float _where;
    private bool _bActive;

    PlayerMovement PlayerMovement;

    ReticuleType ReticuleType;
    public float pullStrengh = 5f;
    public float resetSpeed = 5f;
    public float previousX;
    public float currentX;
    public float rotSpeed;
    public Text anchorText;

    Menu menu;
    NetControl NetControl;
    public FMODAsset anchorLeverAsset;
    public FMOD.Studio.EventInstance anchorLeverInstance;
    public FMOD.Studio.EventInstance winchIn;
    public FMOD.Studio.ParameterInstance Wheel_Speed;

    bool soundPlayed;

    public Animator anchorAnim;

    // Use this for initialization
    void Start ()
    {
        menu = GameObject.Find("Menu").GetComponent<Menu>();
        this.ReticuleType = this.GetComponent<ReticuleType>();
        this.NetControl = GameObject.Find("NetControl").GetComponent<NetControl>();


        this.PlayerMovement = FindObjectOfType<PlayerMovement>();
        // The lever mesh that rotates is this object's parent, not this object.
        anchorLever = transform.parent;
        previousX = anchorLever.localEulerAngles.x;
    }

    private void Update()
    {
        // input
        if (_bActive == true)
        {
            anchorText.CrossFadeAlpha(1f, 0.25f, true); //change anchor text alpha

            float offset = Input.GetAxis("Mouse Y") * pullStrengh;
            // Only downward mouse motion counts, and only while still above -35. The step is not
            // clamped, so the angle can overshoot: with `pullStrengh` 5 and Mouse Y -2, `_where`
            // goes from -30 to -40.
            if (offset < 0.0f && _where > -35)
            {
                _where += offset;
                anchorLever.Rotate(Vector3.left, offset);
            }
            // Checked every active frame past the limit, so the fade state and trigger are set
            // again each frame; `playSound` guards the sound itself.
            if (_where < -35)
            {
                menu.menuState = Menu.MenuStates.FadeOut;
                playSound();
                
                anchorAnim.SetTrigger("DropAnchor");
            }

        }
		
        //reset
        if(_bActive == false)
        {
            anchorText.CrossFadeAlpha(0f, 0.25f, true); //change anchor text alpha

            // Eases back toward 0 at `resetSpeed` degrees per second, stopping inside ±0.1. At
            // speed 5 and 60 fps that is about 0.083 degrees per frame.
            if (_where > 0.1)
            {
                float offset = -Time.deltaTime * resetSpeed;
                _where += offset;
                anchorLever.Rotate(Vector3.left, offset);
            }
            else if (_where < -0.1)
            {
                float offset = Time.deltaTime * resetSpeed;
                _where += offset;
                anchorLever.Rotate(Vector3.left, offset);
            }
        }

        //keep the activstion until the button is released
        if (Input.GetMouseButtonDown(0) && _bActive == false)
        {
            if (!Camera.main)
                return;

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray reaches only 2 units, and it must hit this exact transform, not a child or
            // the parent.
            if (Physics.Raycast(ray, out hit, 2))
            {
                if (hit.transform == this.transform)
                {
                    _bActive = true;
                    FireToggleHandleEvent(true);
                    PlayerMovement._anchorHandleActive = true;
                }
            }
        }

        // Deactivates on the first frame the button is no longer held, wherever the cursor is.
        if (_bActive == true && Input.GetMouseButton(0) == false)
        {
            _bActive = false;
            FireToggleHandleEvent(false);
            PlayerMovement._anchorHandleActive = false;
        }
    }

    void playSound()
    {
        // The flag is never cleared, so the sound plays at most once per component lifetime.
        if (soundPlayed == false)
        {
            Debug.Log("play anchor sound");
            soundPlayed = true;
            FMOD_StudioSystem.instance.PlayOneShot(anchorLeverAsset, transform.position);
        }
    }
}
