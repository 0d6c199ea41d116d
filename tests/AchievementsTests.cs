/*
 * Checks achievement reports to Social: one-off achievements are reported once at 100, counted
 * ones report their running total at game over and 100 once at the goal, and the flock and
 * allied-forces ones depend on the total score and on accepted helpers. Reports gathers an id's
 * progress values, and PlayToGameOver plays a whole game frame by frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementsTests : BirdMenuTest
{
    /// <summary>
    /// Keeps every report for the id with repeats included, so a duplicate report shows as a second
    /// entry rather than being merged.
    /// </summary>
    static List<double> Reports(string id)
    {
        List<double> progress = new List<double>();
        foreach (KeyValuePair<string, double> report in Social.progressReports)
        {
            if (report.Key == id)
            {
                progress.Add(report.Value);
            }
        }
        return progress;
    }

    static void PlayToGameOver()
    {
        Press("Play");
        // The frame cap ends the loop if the game never finishes, so the assert below fails
        // instead of the test hanging.
        for (int i = 0; i < 36000 && StateManager.state == StateManager.States.Play; i++)
        {
            Host.Frame();
        }
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
        Press("Home");
    }

    [Fact]
    public void AchievementsAreReportedOnceAndCountedOnesAddUpAtGameOver()
    {
        // A player with 300 points in total: the second bird and the first slot are unlocked at start.
        PlayerPrefs.SetString("LB_Total", "300");
        Restart(false);
        Press("ChooseBird");
        Press("ExitBirds");
        Restart(false);
        Assert.Equal(new[] { 100.0 }, Reports("ACH_NextBird"));
        Assert.Equal(new[] { 100.0 }, Reports("ACH_NoMoreAlone"));

        // Eggs that hit the ground count towards the Blind Messer's hundred, on top of the saved count.
        PlayerPrefs.SetInt("ACH_BlindMesserCount", 50);
        PlayToGameOver();
        int total = PlayerPrefs.GetInt("ACH_BlindMesserCount");
        // Starting from 50, at least one egg must land and the goal must not be reached; whatever
        // total results, say 73, must also be the single reported value.
        Assert.InRange(total, 51, 99);
        Assert.Equal(new[] { (double)total }, Reports("ACH_BlindMesser"));
    }

    [Fact]
    public void ACountedAchievementUnlocksOnceAtItsGoal()
    {
        PlayerPrefs.SetInt("ACH_BlindMesserCount", 99);
        PlayToGameOver();
        PlayToGameOver();
        Assert.Equal(new[] { 100.0 }, Reports("ACH_BlindMesser"));
    }

    [Theory]
    [InlineData(300000, 0)]
    [InlineData(500000, 1)]
    public void TheFlockNeedsTenBirdsBesidesTheFirst(long total, int reports)
    {
        OpenBirdMenu(total);
        Assert.Equal(reports, Reports("ACH_Flock").Count);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 1)]
    public void AlliedForcesNeedThreeHelpersAccepted(int helpers, int reports)
    {
        OpenBirdMenu(3000);
        for (int slot = 1; slot <= helpers; slot++)
        {
            if (slot > 1)
            {
                BuySlot(slot);
            }
            PutBird(slot, slot);
        }
        Press("ExitBirds");
        Press("Play");
        Press("AcceptBirds");
        Assert.Equal(reports, Reports("ACH_AlliedForces").Count);
    }
}
