using UnityEngine;
using Xunit;

/// <summary>
/// The bird menu's steps as the player takes them, for the bird, slot, helper and achievement tests.
/// </summary>
public abstract class BirdMenuTest : GameTest
{
    protected static MaintainBirdSlots Slots
    {
        get { return Find<MaintainBirdSlots>(); }
    }

    protected static BirdSlot Slot(int i)
    {
        return Slots.birdSlots[i];
    }

    /// <summary>
    /// Opens the bird menu with that total score, which unlocks the birds it reaches.
    /// </summary>
    protected static void OpenBirdMenu(long total)
    {
        GameService.highScoreTotal = total;
        Press("ChooseBird");
    }

    /// <summary>
    /// Opens the empty slot's bird preview, steps to the bird and adds it.
    /// </summary>
    protected static void PutBird(int slot, int bird)
    {
        Press("InsertBird" + slot);
        while (Slots.birdPreviewToggler.GetSelectedBirdId() != bird)
        {
            Press("NextBird");
        }
        Press("AddBird");
        Press("CloseBirdPreview");
    }

    protected static void BuySlot(int slot)
    {
        UM_InAppPurchaseManager.instance.SetPurchasedForTest("pmt_slot_" + slot);
        Press("BuySlot" + slot);
        Press("ConfirmBuySlot");
    }

    /// <summary>
    /// Plays on until a character costs the bird a life (within a minute).
    /// </summary>
    protected static void LoseLife()
    {
        Lives lives = Find<Lives>();
        int left = lives.currentLives;
        for (int i = 0; i < 3600 && lives.currentLives == left; i++)
        {
            Host.Frame();
        }
        Assert.Equal(left - 1, lives.currentLives);
    }
}

public class BirdsTests : BirdMenuTest
{
    [Fact]
    public void TheBirdMenuBrowsesWithWrapAndTakesAnUnlockedBirdAsMain()
    {
        Press("ChooseBird");
        Assert.Equal(StateManager.Menus.Bird, StateManager.menu);
        BirdPreviewToggler preview = Slots.birdPreviewToggler;
        Press("Bird0");
        Press("PrevBird");
        Assert.Equal("Skeletal Shrike", preview.txtNameToChange.text);
        Assert.Equal("buy only", preview.pointLimit.text);
        Press("NextBird");
        Press("NextBird");
        Assert.Equal("Torpedo Trogon", preview.txtNameToChange.text);
        Assert.Equal("0/300", preview.pointLimit.text);
        Press("BuyBird");
        Assert.True(preview.ifLocked.activeSelf);

        GameService.highScoreTotal = 300;
        Press("PrevBird");
        Press("NextBird");
        Assert.False(preview.ifLocked.activeSelf);
        Press("AddBird");
        Press("CloseBirdPreview");
        Press("ExitBirds");
        Assert.Equal(StateManager.Menus.Main, StateManager.menu);
        Press("Play");
        Assert.Equal(1, StateManager.bird);
        Assert.Equal("birdRed", BirdControl.birdName);
    }

    [Theory]
    [InlineData(299, 1, true)]
    [InlineData(300, 1, false)]
    [InlineData(10000000, 9, true)]
    public void BirdsUnlockAtTheirTotalScoreAndBuyOnlyOnesNever(long total, int bird, bool locked)
    {
        OpenBirdMenu(total);
        Press("Bird" + bird);
        Assert.Equal(locked, Slots.birdPreviewToggler.ifLocked.activeSelf);
    }

    [Fact]
    public void ABoughtBirdUnlocksInThePreview()
    {
        Press("ChooseBird");
        Press("Bird9");
        UM_InAppPurchaseManager.instance.SetPurchasedForTest("birdZombie");
        Press("BuyBird");
        Assert.False(Slots.birdPreviewToggler.ifLocked.activeSelf);
    }

    [Fact]
    public void ALockedBirdAddedToTheMainSlotIsNotPlayed()
    {
        Press("ChooseBird");
        Press("Bird1");
        Press("AddBird");
        Press("CloseBirdPreview");
        Press("ExitBirds");
        Press("Play");
        Assert.Equal(0, StateManager.bird);
    }

    [Fact]
    public void TheBirdMenuIsLeftOnlyWithAMainBird()
    {
        // A saved main bird that is locked again, as after a stats reset, leaves the MAIN slot empty.
        PlayerPrefs.SetInt("bird", 1);
        Restart(false);
        Press("ChooseBird");
        Press("ExitBirds");
        Assert.Equal(StateManager.Menus.Bird, StateManager.menu);
        Press("CloseSelectMain");
        Press("Bird0");
        Press("AddBird");
        Press("CloseBirdPreview");
        Press("ExitBirds");
        Assert.Equal(StateManager.Menus.Main, StateManager.menu);
    }
}
