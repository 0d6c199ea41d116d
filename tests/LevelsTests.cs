/*
 * Drives the level menu through its buttons and checks scene loads, the wait screen between them,
 * and how a level's lock follows from saved leaderboard scores or a store purchase. Scores are
 * seeded as strings under LB_ keys in PlayerPrefs and only take effect after Restart(false), which
 * keeps PlayerPrefs and the store's purchases. Panel looks up a level's CharacterLevelUnlocker by
 * the level's GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelsTests : GameTest
{
    static CharacterLevelUnlocker Panel(string level)
    {
        return Rounds.Named<CharacterLevelUnlocker>(level);
    }

    [Fact]
    public void LevelMenuBrowsesLevelsAndExitsToTheMainMenu()
    {
        // The total is saved before Restart(false), which keeps PlayerPrefs, so the restarted game
        // starts from it.
        PlayerPrefs.SetString("LB_Total", "42");
        Restart(false);
        Press("ChooseLevel");
        Assert.True(Rounds.Shown("LevelMenu"));
        Assert.False(Rounds.Shown("MainMenu"));
        Assert.Null(GameObject.Find("Level02Mexico"));
        Press("ShowDescription");
        Assert.Equal("42", Rounds.Named<Text>("TotalPoints").text);
        Press("CloseDescription");
        Assert.Null(GameObject.Find("LevelDescription"));

        // Half a second covers the wait screen and the load of Level02Mexico, after which
        // Level01City's objects are gone.
        Press("NextLevel");
        Assert.True(Rounds.Shown("WaitScreen"));
        Host.Run(0.5f);
        Assert.False(Rounds.Shown("WaitScreen"));
        Assert.Equal("Level02Mexico", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Level01City"));
        Assert.Equal(CharacterLevelUnlocker.levelStates.LOCKED, Panel("Level02Mexico").state);
        // With 42 points against a limit of 300, Mexico stays LOCKED and its limit text reads
        // 42/300.
        Assert.Equal("42/300", Rounds.Named<Text>("PointLimit").text);

        Press("ExitLevels");
        Host.Run(0.5f);
        Assert.Equal("Level01City", Application.loadedLevelName);
        Assert.Equal(StateManager.Menus.Main, StateManager.menu);
        Assert.True(Rounds.Shown("MainMenu"));
    }

    [Fact]
    public void NextWrapsAroundAndTheFirstLevelHasNoPrevious()
    {
        PlayerPrefs.SetString("LB_Total", "3000");
        Restart(false);
        Press("ChooseLevel");
        // GameScene.Press returns false when no button of that name is present, whereas Press
        // would fail the test.
        Assert.False(GameScene.Press("PrevLevel"));
        Press("NextLevel");
        Host.Run(0.5f);
        Press("PrevLevel");
        Host.Run(0.5f);
        Assert.Equal("Level01City", Application.loadedLevelName);
        // Four NextLevel steps from Level01City bring the menu back to it, so the sequence wraps
        // after the last level.
        for (int i = 0; i < 4; i++)
        {
            Press("NextLevel");
            Host.Run(0.5f);
        }
        Assert.Equal("Level01City", Application.loadedLevelName);
    }

    /// <summary>
    /// The rows trace the unlock rules. A total of 299 with a best of 99 stays LOCKED. A total of
    /// 300 alone unlocks. A Level01City best of 100 unlocks with a total of only 100. A purchase
    /// unlocks with no points at all.
    /// </summary>
    [Theory]
    [InlineData(299, 99, false, CharacterLevelUnlocker.levelStates.LOCKED)]
    [InlineData(300, 0, false, CharacterLevelUnlocker.levelStates.UNLOCKED)]
    [InlineData(100, 100, false, CharacterLevelUnlocker.levelStates.UNLOCKED)]
    [InlineData(0, 0, true, CharacterLevelUnlocker.levelStates.UNLOCKED)]
    public void SecondLevelUnlocksByTotalByFirstLevelBestOrPurchase(int total, int cityBest, bool bought, CharacterLevelUnlocker.levelStates state)
    {
        PlayerPrefs.SetString("LB_Total", total.ToString());
        PlayerPrefs.SetString("LB_Level01City", cityBest.ToString());
        if (bought)
        {
            UM_InAppPurchaseManager.instance.SetPurchasedForTest("Level02Mexico");
        }
        Restart(false);
        Press("ChooseLevel");
        // The state is read from Level01City's nextLevelUnlocker, the link that gates
        // Level02Mexico.
        Assert.Equal(state, Panel("Level01City").nextLevelUnlocker.state);
    }

    [Fact]
    public void ALockedLevelIsPlayedOnlyOnceBought()
    {
        Press("ChooseLevel");
        Press("NextLevel");
        Host.Run(0.5f);
        // Without a purchase, BuyLevel changes nothing: the level stays LOCKED, PlayLevel is
        // absent and no achievement is reported.
        Press("BuyLevel");
        Assert.Equal(CharacterLevelUnlocker.levelStates.LOCKED, Panel("Level02Mexico").state);
        Assert.False(GameScene.Press("PlayLevel"));
        Assert.False(Rounds.Reported("ACH_LevelMexico"));

        // SetPurchasedForTest records the purchase in place of the store, so the next BuyLevel
        // finds it.
        UM_InAppPurchaseManager.instance.SetPurchasedForTest("Level02Mexico");
        Press("BuyLevel");
        Assert.Equal(CharacterLevelUnlocker.levelStates.UNLOCKED, Panel("Level02Mexico").state);
        Assert.True(Rounds.Reported("ACH_LevelMexico"));
        Assert.True(Panel("Level02Mexico").buttons[0].enabled);
        Press("PlayLevel");
        Assert.Equal(StateManager.States.Play, StateManager.state);
    }
}
