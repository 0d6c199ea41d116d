/*
 * Checks the game-over panel and what follows it: scores, prize and progress bars, the saved games
 * count, when a post-game interstitial is shown, and the rate-us prompt behind the new-unlocks
 * notice. Rounds helpers end a game by tapping or with a set score, and Logged captures the log
 * text of the steps it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void PanelShowsTheGameAndPlayAgainStartsTheNext()
    {
        Press("Play");
        Rounds.TapUntilOver();

        Assert.True(Rounds.Shown("GameOverPanel"));
        string score = GameService.previouslyReachedScore.ToString();
        Assert.Equal(score, Rounds.Named<Text>("CurrentScore").text);
        Assert.Equal(score, Rounds.Named<Text>("HighScore").text);
        Assert.True(Rounds.Named<Image>("Prize").enabled);
        // The bars fill by the score over 15 and over 300; a score of 6 would give 0.4 and 0.02,
        // compared to three decimals.
        Assert.Equal(GameService.previouslyReachedScore / 15f, Rounds.Named<ProgresBar>("BarToNextCharacter").fill.fillAmount, 3);
        Assert.Equal(GameService.previouslyReachedScore / 300f, Rounds.Named<ProgresBar>("BarToNextBird").fill.fillAmount, 3);
        Assert.False(Rounds.Shown("NewUnlocks"));
        // The games-played count is saved under the hash code of its name rather than the name
        // itself.
        Assert.Equal(1, PlayerPrefs.GetInt("gamesPlayed".GetHashCode().ToString(), 0));

        Press("PlayAgain");
        Assert.Equal(StateManager.States.Play, StateManager.state);
        Assert.False(Rounds.Shown("GameOverPanel"));
        Assert.Equal(0, GameService.scoreCurrent);
        Assert.Equal(2, StateManager.gamesPlayed);
    }

    [Fact]
    public void NoPrizeWithoutANewBest()
    {
        PlayerPrefs.SetString("LB_Level01City", "1000");
        Restart(false);
        Press("Play");
        Rounds.TapUntilOver();

        Assert.False(Rounds.Named<Image>("Prize").enabled);
        Assert.Equal("1000", Rounds.Named<Text>("HighScore").text);
    }

    [Theory]
    [InlineData(301, 6, 5, false, true)]
    [InlineData(301, 6, 7, false, false)]
    [InlineData(301, 5, 7, false, true)]
    [InlineData(300, 6, 5, false, false)]
    [InlineData(301, 6, 5, true, false)]
    public void AnInterstitialComesEveryFifthOrSeventhGame(int total, int score, int game, bool removeAds, bool ad)
    {
        // Saving the total minus this game's score means the game brings the total to the first
        // argument: 295 plus 6 gives 301.
        PlayerPrefs.SetString("LB_Total", (total - score).ToString());
        if (removeAds)
        {
            UM_InAppPurchaseManager.instance.SetPurchasedForTest("pmt_remove_ads");
        }
        Restart(false);
        // Set one short because starting a game counts it, as the count of 2 after PlayAgain
        // shows, so this game becomes number game.
        StateManager.gamesPlayed = game - 1;
        Press("Play");
        Rounds.EndWithScore(score);

        string log = Rounds.Logged(delegate { Press("PlayAgain"); Host.Frame(); });
        Assert.Equal(ad, log.Contains("interstitial ad shown: " + GameAdv.postGameTag));
        Assert.Equal(StateManager.States.Play, StateManager.state);
    }

    [Fact]
    public void NewUnlocksNoticeAsksToRateUntilTheAnswerIsNever()
    {
        Press("Play");
        Rounds.EndWithScore(60);
        Assert.True(Rounds.Shown("NewUnlocks"));

        MobileNativeRateUs.answer = MNDialogResult.DECLINED;
        Assert.Contains("Rate us", Rounds.Logged(delegate { Press("CloseNewUnlocks"); }));
        Assert.False(Rounds.Shown("NewUnlocks"));
        Assert.DoesNotContain("Rate us", Rounds.Logged(delegate { Restart(false); }));
    }
}
