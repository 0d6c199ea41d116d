/*
 * Follows the helper-bird slots through the bird menu: unlocking, filling, emptying and buying
 * them, the cooldown after helpers are used, its end by a video, and how it is saved across a quit
 * and restart. UseHelpersAndGiveUp takes the menu into a round where a helper takes over a lost
 * life, which starts the cooldown that the later steps check.
 */
using System;
using UnityEngine;
using Xunit;
using State = BirdSlot.stateOfSlot;

public class SlotsTests : BirdMenuTest
{
    [Fact]
    public void HelperSlotsTakeBirdsCoolDownAfterUseAndAVideoEndsTheCooldown()
    {
        Assert.Equal(State.LOCKED, Slot(1).state);
        // Slot 1 is LOCKED before OpenBirdMenu(300) and READY after it.
        OpenBirdMenu(300);
        Assert.Equal(State.READY, Slot(1).state);
        PutBird(1, 1);
        Press("InsertBird1");
        Press("RemoveBird");
        Press("CloseBirdPreview");
        Assert.False(Slot(1).HasBird());
        PutBird(1, 1);
        // Without a confirmed payment, the second slot stays LOCKED.
        Press("BuySlot2");
        Press("ConfirmBuySlot");
        Assert.Equal(State.LOCKED, Slot(2).state);

        UseHelpersAndGiveUp();
        Press("ChooseBird");
        Host.Run(2f);
        Assert.Equal(State.COOLDOWN, Slot(1).state);
        Press("WatchAd1");
        // WatchAd1 and 1.1 s bring slot 1 back to READY with bird 1 still selected.
        Host.Run(1.1f);
        Assert.Equal(State.READY, Slot(1).state);
        Assert.Equal(1, Slot(1).GetSelectedBirdID());
    }

    [Fact]
    public void SlotsAreSoldOnceTheFirstIsOpenAndOpenWhenPaid()
    {
        Press("ChooseBird");
        // BuySlot2 is not offered while the first slot is locked.
        Assert.False(GameScene.Press("BuySlot2"));
        Press("ExitBirds");
        OpenBirdMenu(300);
        BuySlot(2);
        Assert.Equal(State.READY, Slot(2).state);
    }

    /// <summary>
    /// A cooldown that began 30 s ago is still running at the next start, while one that began 61 s
    /// ago has ended.
    /// </summary>
    [Theory]
    [InlineData(30, State.COOLDOWN)]
    [InlineData(61, State.READY)]
    public void ABoughtSlotsCooldownIsSavedOnQuitAndRunsOnAtTheNextStart(int secondsAgo, State expected)
    {
        OpenBirdMenu(300);
        BuySlot(2);
        PutBird(2, 1);
        UseHelpersAndGiveUp();
        Host.Quit();
        // The cooldown began that long ago.
        PlayerPrefs.SetString(Slot(2).birdSlotId.GetHashCode().ToString(), DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString());
        // The time is written after Host.Quit so the quit's own save does not replace it. The key
        // is the slot's birdSlotId hash and the value is DateTime.ToBinary, both as text.
        Restart(false);
        Host.Run(1.1f);
        Assert.Equal(expected, Slot(2).state);
        // The slot's bird comes back with it, as a helper once the slot is ready.
        bool ready = expected == State.READY;
        // A READY slot has bird 1 selected and gives one helper; a slot in cooldown shows -1 and
        // gives none.
        Assert.Equal(ready ? 1 : -1, Slot(2).GetSelectedBirdID());
        Press("Play");
        Assert.Equal(ready ? 1 : 0, Find<AdditionalBirds>().GetLeftBirdsAmount());
    }

    /// <summary>
    /// Leaves the bird menu, plays until a helper takes over a lost life, then gives up.
    /// </summary>
    static void UseHelpersAndGiveUp()
    {
        Press("ExitBirds");
        Press("Play");
        LoseLife();
        Host.Run(0.5f);
        Press("Pause");
        Press("GiveUp");
    }
}
