/*
 * Checks that the Sound and Music toggles switch MasterAudio's master or playlist volume between 0
 * and 1, keep the off choice through Restart(false), and show the matching sprite.
 */
using System;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    static float Volume(string type)
    {
        return type == "Sound" ? MasterAudio.MasterVolumeLevel : MasterAudio.PlaylistMasterVolume;
    }

    [Theory]
    [InlineData("Sound")]
    [InlineData("Music")]
    public void AToggleTurnsItsVolumeOffAndOnAndTheChoiceOutlastsARestart(string type)
    {
        Press(type);
        Assert.Equal(0f, Volume(type));
        Restart(false);
        // The toggle is looked up after the restart, from the freshly started scene.
        SoundToggle toggle = Array.Find(UnityEngine.Object.FindObjectsOfType<SoundToggle>(), t => t.type == type);
        Assert.Equal(0f, Volume(type));
        Assert.Same(toggle.soundOff, toggle.img.sprite);
        Press(type);
        Assert.Equal(1f, Volume(type));
        Assert.Same(toggle.soundOn, toggle.img.sprite);
    }
}
