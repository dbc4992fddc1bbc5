/*
 * Runs the main menu, the fades and the in-game menu as a state machine over menuState, with one
 * block per state in Update. Each transition returns at once, so one key press moves only one
 * state per frame. FadeIn fires its fade trigger once and parks in Hold, which nothing here
 * leaves, while the Journal state is set and cleared by the journal.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public GameObject mainMenuObjects;
    public Animator mainMenuAnim;

    public GameObject gameMenu;
    public Animator gameMenuAnim;

    public GameObject fadeCanvas;
    public Animator fadeCanvasAnim;

    public GameObject fadeCanvas2;
    public Animator fadeCanvas2Anim;

    public GameObject menuCamera;

    private GameObject FirstPersonCharacter;
    private Camera playerCamera;

    public Animator gameIntroCanvas;

    public enum MenuStates
    {
        MainMenu,
        FadeIn,
        Game,
        GameMenu,
        FadeOut,
        Hold,
        Anchor,
        Journal
    }

    public MenuStates menuState;
    public bool d_useMenu = false;
    public bool d_disableKeysAtStart = false;


    void Start()
    {
        FirstPersonCharacter = GameObject.Find("FirstPersonCharacter");
        playerCamera = Camera.main;
        // d_useMenu decides whether play begins at the main menu or straight in the game.
        if (d_useMenu)
        menuState = MenuStates.MainMenu;
        else
        menuState = MenuStates.Game;
    }

    void Update()
    {
        // d_disableKeysAtStart skips the whole main menu block, including its input checks.
        if (menuState == MenuStates.MainMenu && !d_disableKeysAtStart)
        {
            mainMenuObjects.SetActive(true);
            mainMenuAnim.SetBool("MainMenuActive", true);
            gameMenuAnim.SetBool("GameMenuActive", false);

            playerCamera.enabled = false;

            // Escape is tested before anyKeyDown, which is also true for Escape, so Escape quits
            // instead of starting the game.
            if (Input.GetKeyDown("escape"))
            {
                Debug.Log("prepare to Quit");
                fadeCanvasAnim.SetTrigger("FadeCanvasTriggerQuitGame");
                return;
            }

            else if (Input.anyKeyDown)
            {
                Debug.Log("Start Game");
                menuState = MenuStates.FadeIn;
                return;
            }
        }

        if (menuState == MenuStates.FadeIn)
        {
            Debug.Log("menuState = FadeIn");
            mainMenuAnim.SetBool("MainMenuActive", false);

            fadeCanvasAnim.SetTrigger("FadeCanvasTriggerToGame");
            menuState = MenuStates.Hold;
        }

        if (menuState == MenuStates.Game)
        {
            mainMenuObjects.SetActive(false);
            mainMenuAnim.SetBool("MainMenuActive", false);
            gameMenuAnim.SetBool("GameMenuActive", false);
            // This trigger is fired every frame while in Game.
            gameIntroCanvas.SetTrigger("FadeCanvas");

            playerCamera.enabled = true;

            // Because of the return, the same Escape press does not also reach the GameMenu block
            // below and send the game to FadeOut.
            if (Input.GetKeyDown("escape"))
            {
                Debug.Log("Open Game Menu");
                menuState = MenuStates.GameMenu;
                return;
            }
        }

        if (menuState == MenuStates.GameMenu)
        {
            mainMenuObjects.SetActive(false);
            mainMenuAnim.SetBool("MainMenuActive", false);
            gameMenuAnim.SetBool("GameMenuActive", true);

            playerCamera.enabled = true;

            if (Input.GetKeyDown("escape"))
            {
                Debug.Log("Restart Game");

                menuState = MenuStates.FadeOut;
                return;
            }

            else if (Input.anyKeyDown)
            {
                menuState = MenuStates.Game;
                return;
            }
        }

        if (menuState == MenuStates.Journal)
        {
        }

        if (menuState == MenuStates.FadeOut)
        {

            // Set every frame while in FadeOut; no transition out of FadeOut exists in this class.
            fadeCanvasAnim.SetTrigger("FadeCanvasTriggerToMenu");
        }
    }
}
