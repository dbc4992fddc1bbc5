/*
 * Public entry points that switch the Menu's state to Game or MainMenu, or load scenes by build
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeCanvas : MonoBehaviour
{
    public Menu menu;
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void gameState()
    {
        Debug.Log("gameState()");
        menu.menuState = Menu.MenuStates.Game;
    }

    public void menuState()
    {
        Debug.Log("menuState()");
        menu.menuState = Menu.MenuStates.MainMenu;
    }

    public void restartGame()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

    public void quitGame()
    {
        Debug.Log("Quit Game - Load Exit Screen");
        // Loads the scene at build index 2.
        Application.LoadLevel(2);
    }
}
