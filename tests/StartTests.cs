using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheMainMenuOnTheFirstLevel()
    {
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
        Assert.Equal(StateManager.Menus.Main, StateManager.menu);
        Assert.Equal("Level01City", Application.loadedLevelName);
        Assert.True(StateManager.levelLoaded);
        Assert.Equal(0, StateManager.bird);
    }
}
