using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartsTheGameAndFadesOut()
    {
        Scene scene = new Scene();
        Assert.Equal(Menu.MenuStates.MainMenu, scene.Get<Menu>("Menu").menuState);
        scene.Play();
        Assert.Equal(Menu.MenuStates.Game, scene.Get<Menu>("Menu").menuState);
    }
}
