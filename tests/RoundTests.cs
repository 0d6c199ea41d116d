/*
 * Rounds gathers the steps the round tests repeat: ending a round by taps or by force, running
 * frames until a condition holds, capturing console output, finding UI objects by name, and
 * waiting for a walking character. RoundTests then plays the Level01City round through these
 * steps, covering scores and leaderboards, the bird's controls, lives lost to escapes and hit
 * friends, speed after a collision, hit streaks, pausing, and the slow-down after game over. Each
 * helper reads the live scene and the static game state, so it is only valid between GameTest's
 * set-up and the end of a test.
 */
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
        // Each tap at x 1000 falls on the right half and drops an egg. 600 steps of 0.2 s bound
        // the round at 120 s of game time, after which the assert fails.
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
        // The score is set before the GameOver state change, so the change sees it and records it,
        // as GiveUp does in PauseStopsTimeAndGivingUpEndsTheGame.
        GameService.scoreCurrent = score;
        StateManager.setState(StateManager.States.GameOver);
        Host.Frame();
    }

    /// <summary>
    /// What the action logs, passed on to the test's log too.
    /// </summary>
    public static string Logged(Action action)
    {
        // The previous writer is restored in finally, so a throwing action still hands the console
        // back. The output is then copied to that writer, so GameTest's Dispose still checks it
        // for errors.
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
            console.Write(log.ToString());
        }
        return log.ToString();
    }

    /// <summary>
    /// Runs frames until done (within a minute).
    /// </summary>
    public static void PlayUntil(Func<bool> done)
    {
        // done is checked again after the loop, so a timeout fails as an assertion rather than
        // passing silently.
        for (int i = 0; i < 3000 && !done(); i++)
        {
            Host.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Whether a hit's pop-up shows that text in that colour (the fade aside).
    /// </summary>
    public static bool Popped(string text, Color color)
    {
        // Only red, green and blue are compared, leaving alpha out because the pop-up fades.
        return Array.Exists(Object.FindObjectsOfType<PopingText>(), pop => pop.text.text == text
            && pop.text.color.r == color.r && pop.text.color.g == color.g && pop.text.color.b == color.b);
    }

    public static T Named<T>(string name) where T : Component
    {
        // GameObject.Find returns only active objects; for a missing or inactive name it returns
        // null, and GetComponent then throws.
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string canvas)
    {
        // A canvas counts as shown when its Canvas component is enabled, whether or not its
        // GameObject is active.
        return Named<Canvas>(canvas).enabled;
    }

    public static bool Reported(string achievement)
    {
        // Any report with that key counts, whatever its progress value.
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
                // This picks a character that is still walking in: not idle, with a Character, of
                // the wanted side, with HP of 2, not parented to anything, and left of x 10.
                if (!c.isIdle() && c.character != null && c.isFriend == friend && c.HP == 2 && c.transform.parent == null && c.transform.position.x < 10f)
                {
                    return c;
                }
            }
            Host.Frame();
        }
        // After 600 frames without such a character, the test fails with this exception.
        throw new Exception("no character came");
    }

    /// <summary>
    /// Moves a character of that side past the right edge.
    /// </summary>
    public static void Escape(bool friend)
    {
        Transform character = Walking(friend).transform;
        // Setting x to 12, beyond the x 10 that Walking accepts, and keeping y, lets the next
        // frame register the escape.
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
        // A round with no helpers starts with one life.
        Assert.Equal(1, Find<Lives>().currentLives);
        Rounds.TapUntilOver();

        int score = GameService.previouslyReachedScore;
        Assert.True(score > 0);
        Assert.Equal(0, Find<Lives>().currentLives);
        // The round's score goes to both the level board and the total board.
        Assert.Equal(score, Social.boards["LB_Level01City"]);
        Assert.Equal(score, Social.boards["LB_Total"]);
        // Each hit pops the score, gold while above the level's best.
        Assert.True(Rounds.Popped(score.ToString(), new Color(1f, 0.91f, 0.38f)));
        // The game-over description must belong to one of Level01City's characters in LevelConfig.
        Character[] city = (Character[])Find<LevelConfig>().levels["Level01City"];
        Assert.Contains(city, c => c.gameOverDescription == Rounds.Named<Text>("DescriptionText").text);
    }

    [Fact]
    public void LeftTapsFlyTheBirdAndRightTapsDropEggs()
    {
        Press("Play");
        BirdControl bird = Find<BirdControl>();
        float x = bird.transform.position.x;
        // Two taps on the left half plus 0.1 s move the bird right without dropping an egg.
        Tap(100f, 300f);
        Tap(100f, 300f);
        Host.Run(0.1f);
        Assert.True(bird.transform.position.x > x);
        Assert.Equal(0, bird.messerInstant.bombDropped);

        Tap(1000f, 300f);
        Assert.Equal(1, bird.messerInstant.bombDropped);
    }

    /// <summary>
    /// An escaping alien (friend false) ends the one-life round, while an escaping friend leaves
    /// the life.
    /// </summary>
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
    public void AHitFriendCostsALifeAndCriesOut()
    {
        Press("Play");
        Lives lives = Find<Lives>();
        // Two lives let the hit be counted without ending the round.
        lives.currentLives = 2;
        Rounds.Walking(true).Hurt(true);
        Assert.Equal(1, lives.currentLives);
        Assert.True(Rounds.Popped("NOOoo!", Color.red));
    }

    [Fact]
    public void AnAlienSpeedsAFriendUpByHalfInSlowedTimeToo()
    {
        Press("Play");
        CharacterControl friend = Rounds.Walking(true);
        CharacterControl alien = Array.Find(Object.FindObjectsOfType<CharacterControl>(), c => !c.isFriend);
        // The collision sets the friend's velSpeedX. With speedOfTime at 0.5, velocity x is
        // expected at velSpeedX × 1.5 × 0.5 to three decimals; for example, 2 × 1.5 × 0.5 = 1.5.
        friend.CalculateSpeedOnCollision(alien.circ2d);
        StaticVariables.speedOfTime = 0.5f;
        Host.Frame();
        Assert.Equal(friend.velSpeedX * 1.5f * 0.5f, friend.rg2d.velocity.x, 3);
    }

    /// <summary>
    /// Each character is one event: a is an alien hit, g a ground hit, f a friend hit, and o a
    /// round ended and replayed. Ten a's in a row report ACH_GoodMesser, while any other event in
    /// the middle breaks the run even when ten a's occur in total.
    /// </summary>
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
                // A zero-score game over followed by PlayAgain starts a new round, which also
                // breaks the run of hits.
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
        Transform bird = Find<BirdControl>().transform;
        // A left tap before pausing sets the bird moving, so the equal positions later show that
        // the pause froze it.
        Tap(100f, 300f);
        Press("Pause");
        Assert.Equal(StateManager.States.Pause, StateManager.state);
        Assert.True(Rounds.Shown("PauseMenu"));
        Vector3 position = character.position;
        Vector3 birdPosition = bird.position;
        int eggs = Find<MesserInstant>().bombDropped;
        // Taps and a second of time while paused must change neither the positions nor the egg
        // count.
        Tap(1000f, 300f);
        Host.Run(1f);
        Assert.Equal(position, character.position);
        Assert.Equal(birdPosition, bird.position);
        Assert.Equal(eggs, Find<MesserInstant>().bombDropped);

        Press("Resume");
        Assert.Equal(StateManager.States.Play, StateManager.state);
        // Resuming restores speedOfTime to 1.
        Assert.Equal(1f, StaticVariables.speedOfTime);
        Press("Pause");
        // The score set while paused is what GiveUp records on LB_Total.
        GameService.scoreCurrent = 4;
        Press("GiveUp");
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
        Assert.True(Rounds.Shown("MainMenu"));
        Assert.Equal(4, Social.boards["LB_Total"]);
    }

    [Fact]
    public void PauseIsCoveredByTheGameOverPanelAndTheMainMenu()
    {
        Press("Play");
        Rounds.EndWithScore(1);
        Assert.True(Rounds.Shown("GameOverPanel"));
        // Pause cannot be pressed under the game-over panel or the main menu.
        Assert.False(GameScene.Press("Pause"));
        Press("Home");
        Assert.True(Rounds.Shown("MainMenu"));
        Assert.False(GameScene.Press("Pause"));
    }

    [Fact]
    public void TimeRunsDownAfterGameOver()
    {
        Press("Play");
        Rounds.EndWithScore(0);
        Host.Run(0.3f);
        // 0.3 s after game over, time is partway down; 3 s later it has stopped at 0.
        Assert.InRange(StaticVariables.speedOfTime, 0.1f, 0.9f);
        Host.Run(3f);
        Assert.Equal(0f, StaticVariables.speedOfTime);
    }
}
