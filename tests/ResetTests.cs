/*
 * Earns a score in one round, resets it from the info panel, then quits and restarts to check that
 * the zeroed scores were saved and that the game starts as on a first run.
 */
using UnityEngine;
using Xunit;

public class ResetTests : GameTest
{
    [Fact]
    public void ResetStatsClearsTheScoresAndTheNextStartIsAFirstRun()
    {
        Press("Play");
        // Frames run until the round leaves Play, capped at 3000.
        for (int i = 0; i < 3000 && StateManager.state == StateManager.States.Play; i++)
        {
            Host.Frame();
        }
        Press("Home");
        Press("CloseInfo");
        Assert.NotEqual(0, GameService.highScoreTotal);
        Press("Info");
        Press("ResetStats");
        Assert.Equal(0, GameService.highScoreTotal);
        Assert.Equal(0, GameService.highScoreCurrentLevel);
        Assert.Equal("Total: 0", Find<Score>().text.text);

        Host.Quit();
        Restart(false);
        Assert.Equal(0, GameService.highScoreTotal);
        Assert.Equal(0, GameService.highScoreCurrentLevel);
        // After the restart the InfoPanel is present, as it is on a first run.
        Assert.NotNull(GameObject.Find("InfoPanel"));
    }
}
