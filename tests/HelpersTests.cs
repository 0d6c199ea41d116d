/*
 * Plays rounds with helper birds placed in the bird menu's slots and checks, through the scene's
 * AdditionalBirds, Lives and slot objects, how helpers chain behind the bird, take over when a
 * life is lost, and what declining them leaves. Both tests fill the slots with the BirdMenuTest
 * steps before pressing Play, so the helpers exist when the round starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelpersTests : BirdMenuTest
{
    [Fact]
    public void HelpersFollowInAChainAndTheFirstTakesOverALostLife()
    {
        OpenBirdMenu(1000);
        BuySlot(2);
        PutBird(1, 1);
        PutBird(2, 2);
        Press("ExitBirds");
        Press("Play");
        AdditionalBirds helpers = Find<AdditionalBirds>();
        List<FollowingBird> chain = helpers.followingBirds;
        Lives lives = Find<Lives>();
        Assert.Equal(3, lives.currentLives);
        // The chain links the first helper to the AdditionalBirds object and each later helper to
        // the one before it.
        Assert.Same(helpers.transform, chain[0].followScript.transformToFollow);
        Assert.Same(chain[0].transform, chain[1].followScript.transformToFollow);
        FollowingBird second = chain[1];
        Press("AcceptBirds");

        LoseLife();
        // After 0.35 s the takeover has finished: the second helper leads the chain and follows
        // AdditionalBirds directly, StateManager.bird is 1, and the bird's sprite is fully
        // transparent.
        Host.Run(0.35f);
        Assert.Equal(1, StateManager.bird);
        Assert.Equal(new[] { second }, chain);
        Assert.Same(helpers.transform, second.followScript.transformToFollow);
        Assert.Equal(0f, helpers.birdAndShades[0].color.a);
        // Pausing once time has sped up again, still blinking and so invincible.
        Host.Run(1.5f);
        Press("Pause");
        lives.RemoveLife();
        Assert.Equal(2, lives.currentLives);
        // Three more seconds make the bird opaque again, so this RemoveLife counts even though the
        // game is paused.
        Host.Run(3f);
        Assert.Equal(1f, helpers.birdAndShades[0].color.a);
        lives.RemoveLife();
        Assert.Equal(1, lives.currentLives);
        // With the last helper gone, the next escape ends the game.
        Press("Resume");
        Host.Run(6f);
        // Escape(false) moves an alien past the right edge, the same path that
        // OnlyAnEscapingAlienCostsALife checks.
        Rounds.Escape(false);
        Assert.Equal(0, lives.currentLives);
        Assert.Equal(StateManager.States.GameOver, StateManager.state);
    }

    [Fact]
    public void DecliningTheHelpersLeavesTheBirdAloneWithOneLife()
    {
        OpenBirdMenu(300);
        PutBird(1, 1);
        Press("ExitBirds");
        Press("Play");
        Canvas panel = Find<AdditionaBirdsGUI>().canvasAcceptBirds;
        Assert.True(panel.enabled);
        Press("DeclineBirds");
        Assert.False(panel.enabled);
        Assert.Empty(Find<AdditionalBirds>().followingBirds);
        Assert.Equal(1, Find<Lives>().currentLives);
        // Declining leaves slot 1 READY, so the bird placed there is not spent.
        Assert.Equal(BirdSlot.stateOfSlot.READY, Slot(1).state);
    }
}
