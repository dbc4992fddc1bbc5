/*
 * Walks the menu state machine. A new Scene starts in MainMenu, and the tests move it with key
 * presses and with messages sent from FadeCanvas. Along the way they check the fade triggers,
 * camera, cursor, scene loads, the rocking toggle and the screenshots.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartsTheGameAndTheControlsWork()
    {
        Scene scene = new Scene();
        Menu menu = scene.Get<Menu>("Menu");
        Assert.Equal(Menu.MenuStates.MainMenu, menu.menuState);
        Assert.True(scene["MainMenu"].activeSelf);
        Assert.False(scene.Get<Camera>("FirstPersonCharacter").enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(RenderSettings.fog);

        // Space only sets Hold and fires the fade trigger, and Game comes when FadeCanvas sends
        // gameState.
        scene.Run("press Space");
        Assert.Equal(Menu.MenuStates.Hold, menu.menuState);
        Assert.True(scene.Get<Animator>("FadeCanvas").parameters.ContainsKey("FadeCanvasTriggerToGame"));
        scene.Run("send FadeCanvas gameState\nframes 1");
        Assert.Equal(Menu.MenuStates.Game, menu.menuState);
        Assert.True(scene.Get<Camera>("FirstPersonCharacter").enabled);

        GameControl game = scene.Get<GameControl>("GameControl");
        // R toggles disableRocking and mirrors it to the Boat animator's bool.
        scene.Run("press R");
        Assert.True(game.disableRocking);
        Assert.Equal(true, scene.Get<Animator>("Boat").parameters["disableRocking"]);
        scene.Run("press R");
        Assert.False(game.disableRocking);
        Assert.Equal(false, scene.Get<Animator>("Boat").parameters["disableRocking"]);

        // Each F4 writes the next numbered screenshot, first 0 and then 1.
        scene.Run("press F4\npress F4");
        Assert.True(File.Exists(Path.Combine(scene.Home, "Trawl Screenshots", "TrawlScreenshot_0.png")));
        Assert.True(File.Exists(Path.Combine(scene.Home, "Trawl Screenshots", "TrawlScreenshot_1.png")));

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        scene.Run("press I");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void MenuBranches()
    {
        Scene scene = new Scene();
        Menu menu = scene.Get<Menu>("Menu");
        Animator fade = scene.Get<Animator>("FadeCanvas");

        // Escape on the main menu stays in MainMenu but fires the quit fade.
        scene.Run("press Escape");
        Assert.Equal(Menu.MenuStates.MainMenu, menu.menuState);
        Assert.True(fade.parameters.ContainsKey("FadeCanvasTriggerQuitGame"));

        scene.Play();
        scene.Run("press Escape");
        Assert.Equal(Menu.MenuStates.GameMenu, menu.menuState);
        Assert.Equal(true, scene.Get<Animator>("GameMenu").parameters["GameMenuActive"]);
        scene.Run("press Space\nframes 1");
        Assert.Equal(Menu.MenuStates.Game, menu.menuState);
        // A second Escape from the game menu starts the fade back to the main menu.
        scene.Run("press Escape\npress Escape\nframes 1");
        Assert.Equal(Menu.MenuStates.FadeOut, menu.menuState);
        Assert.True(fade.parameters.ContainsKey("FadeCanvasTriggerToMenu"));
        scene.Run("send FadeCanvas menuState\nframes 1");
        Assert.Equal(Menu.MenuStates.MainMenu, menu.menuState);
        Assert.True(scene["MainMenu"].activeSelf);

        // restartGame reloads level 1, and the old Menu compares equal to null through Unity's
        // destroyed-object check.
        scene.Run("send FadeCanvas restartGame\nframes 1");
        Menu fresh = scene.Get<Menu>("Menu");
        Assert.NotSame(menu, fresh);
        Assert.True(menu == null);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(Menu.MenuStates.MainMenu, fresh.menuState);

        // quitGame loads level 2, which has no Menu object.
        scene.Run("send FadeCanvas quitGame\nframes 1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Null(scene["Menu"]);
    }
}
