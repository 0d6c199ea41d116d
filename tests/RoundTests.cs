using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// What the round, game-over, level and character tests share.
/// </summary>
static class Rounds
{
    /// <summary>
    /// Drops eggs with taps on the right half until the game is over.
    /// </summary>
    public static void TapUntilOver()
    {
        for (int i = 0; i < 600 && StateManager.state == StateManager.States.Play; i++)
        {
            Host.Touch(1000f, 300f);
            Host.Run(0.2f);
        }
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
    }

    /// <summary>
    /// Ends the round as a lost last life does, with that score.
    /// </summary>
    public static void EndWithScore(int score)
    {
        GameService.scoreCurrent = score;
        StateManager.setState(StateManager.States.GameOver);
        Host.Frame();
    }

    public static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static T Named<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string canvas)
    {
        return Named<Canvas>(canvas).enabled;
    }

    public static bool Reported(string achievement)
    {
        return Social.progressReports.Exists(report => report.Key == achievement);
    }

    /// <summary>
    /// Waits for a healthy spawned character of that side.
    /// </summary>
    public static CharacterControl Walking(bool friend)
    {
        for (int i = 0; i < 600; i++)
        {
            foreach (CharacterControl c in Object.FindObjectsOfType<CharacterControl>())
            {
                if (!c.isIdle() && c.character != null && c.isFriend == friend && c.HP == 2 && c.transform.parent == null && c.transform.position.x < 10f)
                {
                    return c;
                }
            }
            Host.Frame();
        }
        throw new Exception("no character came");
    }

    /// <summary>
    /// Moves a character of that side past the right edge.
    /// </summary>
    public static void Escape(bool friend)
    {
        Transform character = Walking(friend).transform;
        character.position = new Vector3(12f, character.position.y, 0f);
        Host.Frame();
    }
}

public class RoundTests : GameTest
{
    [Fact]
    public void RoundScoresOnAliensUntilTheLastLifeIsLost()
    {
        Press("Play");
        Assert.Equal(1, Find<Lives>().currentLives);
        Rounds.TapUntilOver();

        int score = GameService.previouslyReachedScore;
        Assert.True(score > 0);
        Assert.Equal(0, Find<Lives>().currentLives);
        Assert.Equal(score, Social.boards["LB_Level01City"]);
        Assert.Equal(score, Social.boards["LB_Total"]);
        Character[] city = (Character[])Find<LevelConfig>().levels["Level01City"];
        Assert.Contains(city, c => c.gameOverDescription == Rounds.Named<Text>("DescriptionText").text);
    }

    [Fact]
    public void LeftTapsFlyTheBirdAndRightTapsDropEggs()
    {
        Press("Play");
        BirdControl bird = Find<BirdControl>();
        float x = bird.transform.position.x;
        Tap(100f, 300f);
        Tap(100f, 300f);
        Host.Run(0.1f);
        Assert.True(bird.transform.position.x > x);
        Assert.Equal(0, bird.messerInstant.bombDropped);

        Tap(1000f, 300f);
        Assert.Equal(1, bird.messerInstant.bombDropped);
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    public void OnlyAnEscapingAlienCostsALife(bool friend, int lives)
    {
        Press("Play");
        Rounds.Escape(friend);
        Assert.Equal(lives, Find<Lives>().currentLives);
        Assert.Equal(lives == 0, StateManager.state == StateManager.States.GameOver);
    }

    [Fact]
    public void ALostLifeLeavesTheBirdInvincibleUntilTheHelperTakesOver()
    {
        PlayerPrefs.SetString("LB_Total", "300");
        Restart(false);
        Press("ChooseBird");
        Press("InsertBird1");
        Press("NextBird");
        Press("AddBird");
        Press("CloseBirdPreview");
        Press("ExitBirds");
        Press("Play");
        Press("AcceptBirds");
        Lives lives = Find<Lives>();
        Assert.Equal(2, lives.currentLives);

        Rounds.Escape(false);
        Rounds.Escape(false);
        Assert.Equal(1, lives.currentLives);
        Assert.Equal(StateManager.States.Play, StateManager.state);

        Host.Run(6f);
        Assert.Equal(StateManager.States.Play, StateManager.state);
        Rounds.Escape(false);
        Assert.Equal(0, lives.currentLives);
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
    }

    [Theory]
    [InlineData("aaaaaaaaaa", true)]
    [InlineData("aaaaagaaaaa", false)]
    [InlineData("aaaaafaaaaa", false)]
    [InlineData("aaaaaoaaaaa", false)]
    public void TenAlienHitsInARowMakeAStreak(string hits, bool streak)
    {
        Press("Play");
        BirdControl bird = Find<BirdControl>();
        foreach (char hit in hits)
        {
            if (hit == 'a') bird.PlayerHitAlien();
            if (hit == 'g') bird.PlayerHitGround();
            if (hit == 'f') bird.PlayerHitFriend();
            if (hit == 'o')
            {
                Rounds.EndWithScore(0);
                Press("PlayAgain");
            }
        }
        Assert.Equal(streak, Rounds.Reported("ACH_GoodMesser"));
    }

    [Fact]
    public void PauseStopsTimeAndGivingUpEndsTheGame()
    {
        Press("Play");
        Transform character = Rounds.Walking(false).transform;
        Press("Pause");
        Assert.Equal(StateManager.States.Pause, StateManager.state);
        Assert.True(Rounds.Shown("PauseMenu"));
        Vector3 position = character.position;
        int eggs = Find<MesserInstant>().bombDropped;
        Tap(1000f, 300f);
        Host.Run(1f);
        Assert.Equal(position, character.position);
        Assert.Equal(eggs, Find<MesserInstant>().bombDropped);

        Press("Resume");
        Assert.Equal(StateManager.States.Play, StateManager.state);
        Assert.Equal(1f, StaticVariables.speedOfTime);
        Press("Pause");
        GameService.scoreCurrent = 4;
        Press("GiveUp");
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
        Assert.True(Rounds.Shown("MainMenu"));
        Assert.Equal(4, Social.boards["LB_Total"]);
    }

    [Fact]
    public void TimeRunsDownAfterGameOver()
    {
        Press("Play");
        Rounds.EndWithScore(0);
        Host.Run(0.3f);
        Assert.InRange(StaticVariables.speedOfTime, 0.1f, 0.9f);
        Host.Run(3f);
        Assert.Equal(0f, StaticVariables.speedOfTime);
    }
}
