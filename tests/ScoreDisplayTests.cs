/*
 * Follows the score texts and the new-best image through rounds and menus. During play the Score
 * text shows the current score, at game over it empties, and the menus show the total or the best
 * in set formats. The expected strings are built from GameService's static scores.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreDisplayTests : GameTest
{
    [Fact]
    public void ScoreShowsInPlayAndTheMenusShowTheTotal()
    {
        Text score = Find<Score>().text;
        Text total = Find<ScoreTotal>().text;
        Image wow = Find<NewHighScore>().wowImage;
        // Before any round, the shared Score text shows the total.
        Assert.Equal("Total: 0", score.text);
        Press("Play");
        Assert.False(wow.enabled);
        Rounds.PlayUntil(() => GameService.scoreCurrent > 0);
        Assert.Equal(GameService.scoreCurrent.ToString(), score.text);
        Assert.Equal(score.text, Find<ScoreShadow>()._text.text);
        // The first score beats the empty best, so the text is coloured and the wow image shows
        // for about a second.
        Assert.NotEqual(Color.white, score.color);
        Assert.Equal("60", Find<SetFPS>().text.text);
        Assert.True(wow.enabled);
        Host.Run(1.2f);
        Assert.False(wow.enabled);

        Rounds.PlayUntil(() => StateManager.state == StateManager.States.GameOver);
        Host.Frame();
        // Game over blanks the score and fps texts and hides the total.
        Assert.Equal("", score.text);
        Assert.Equal("", Find<SetFPS>().text.text);
        Assert.Equal(0f, total.color.a);
        Press("Home");
        Assert.Equal("Total: " + GameService.highScoreTotal, score.text);
        Assert.Equal(GameService.highScoreCurrentLevel.ToString(), Rounds.Named<Text>("HighScoreSplash").text);
        Assert.NotEqual(0, GameService.highScoreCurrentLevel);
        Press("ChooseBird");
        // In the bird menu the total shows in brackets, for example (120), at full opacity.
        Assert.Equal("(" + GameService.highScoreTotal + ")", total.text);
        Assert.Equal(1f, total.color.a);
    }

    [Fact]
    public void AfterABestOnlyAHigherScoreIsCelebratedAndTheLevelMenuShowsTheBest()
    {
        Text score = Find<Score>().text;
        Image wow = Find<NewHighScore>().wowImage;
        Press("Play");
        Rounds.PlayUntil(() => StateManager.state == StateManager.States.GameOver);
        long best = GameService.highScoreCurrentLevel;
        Press("PlayAgain");
        Rounds.PlayUntil(() => GameService.scoreCurrent > 0);
        // The second round is checked at its first point, which does not exceed the first round's
        // best, so there is no wow and the text stays plain white.
        Assert.True(GameService.scoreCurrent <= best);
        Assert.False(wow.enabled);
        Assert.Equal(Color.white, score.color);
        Rounds.PlayUntil(() => StateManager.state == StateManager.States.GameOver);
        Press("Home");
        Press("ChooseLevel");
        // The level menu shows the level's best, which differs from the total after two rounds.
        Assert.Equal("High Score: " + GameService.highScoreCurrentLevel, score.text);
        Assert.NotEqual(GameService.highScoreTotal, GameService.highScoreCurrentLevel);
    }
}
