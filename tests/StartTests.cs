/*
 * Checks the state a fresh start leaves, the main menu over Level01City in the GameOver state, and
 * that the Escape key quits only from the main menu.
 */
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
        Assert.True(Rounds.Shown("MainMenu"));
        Assert.False(Rounds.Shown("WaitScreen"));
        Assert.False(Rounds.Shown("GameOverPanel"));
        // Slot 0 and StateManager.bird both start at bird 0.
        Assert.Equal(0, Find<MaintainBirdSlots>().birdSlots[0].GetSelectedBirdID());
        Assert.Equal(2, Find<LevelConfig>().birds[1].available);
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("ChooseLevel", false)]
    public void BackQuitsOnlyFromTheMainMenu(string menu, bool quits)
    {
        if (menu != "")
        {
            Press(menu);
        }
        // Escape is followed by one frame; Host.quitRequested then records whether the game asked
        // to quit.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(quits, Host.quitRequested);
    }
}
