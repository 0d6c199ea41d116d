/*
 * Checks character unlocking by a level's best score: buttons enable at their thresholds with a
 * new-mark asterisk that pressing clears, the round's score raises the spawner's available count,
 * and fuller rosters report exploration achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharactersTests : GameTest
{
    [Fact]
    public void CharactersUnlockAtTheirThresholdsWithANewMark()
    {
        PlayerPrefs.SetString("LB_Level01City", "15");
        Restart(false);
        Press("ChooseLevel");
        CharacterLevelUnlocker city = Rounds.Named<CharacterLevelUnlocker>("Level01City");
        // A best of 15 enables the third character but not the fourth, whose label reads 25.
        Assert.True(city.buttons[2].enabled);
        Assert.True(city.buttons[2].GetComponent<CharacterUnlocked>().asterisk.activeSelf);
        Assert.False(city.buttons[3].enabled);
        Assert.Equal("25", city.texts[3].text);
        Assert.NotNull(GameObject.Find("NewCharacterAsterisk"));

        Press("alienViolet");
        Assert.False(city.buttons[2].GetComponent<CharacterUnlocked>().asterisk.activeSelf);
        Assert.Null(GameObject.Find("NewCharacterAsterisk"));
    }

    [Fact]
    public void TheRoundsScoreUnlocksCharactersForTheSpawner()
    {
        Press("Play");
        GameService.scoreCurrent = 14;
        // Tapping until a point is scored takes the round from 14 to at least 15, which must leave
        // three characters available.
        for (int i = 0; i < 100 && GameService.scoreCurrent == 14; i++)
        {
            Tap(1000f, 300f);
        }
        Assert.Equal(3, Find<LevelConfig>().availableNumber);
    }

    [Theory]
    [InlineData("Level01City", 15, "ACH_AlienEncounter", "ACH_UfoSeeker")]
    [InlineData("Level01City", 40, "ACH_UfoSeeker", "ACH_CityExplorer")]
    [InlineData("Level01City", 250, "ACH_CityExplorer", "ACH_MexicoExplorer")]
    [InlineData("Level02Mexico", 300, "ACH_MexicoExplorer", "ACH_AlienEncounter")]
    public void FullerRostersEarnAchievements(string level, int best, string earned, string notEarned)
    {
        PlayerPrefs.SetString("LB_Total", "300");
        PlayerPrefs.SetString("LB_" + level, best.ToString());
        Restart(false);
        Press("ChooseLevel");
        // Only the city page is open at first, so another level needs NextLevel and half a second
        // of game time before its achievements are checked.
        if (level != "Level01City")
        {
            Press("NextLevel");
            Host.Run(0.5f);
        }
        Assert.True(Rounds.Reported(earned));
        Assert.False(Rounds.Reported(notEarned));
    }
}
