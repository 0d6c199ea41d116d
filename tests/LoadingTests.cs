/*
 * Follows the Loading scene from GameScene.Start frame by frame: its text reads 0% after the first
 * frame and 90% after the second, and half a second later Level01City has replaced the loading
 * scene and its asyncLoadLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void LoadingScreenShowsProgressThenActivatesTheFirstLevel()
    {
        GameScene.Start();
        Text loading = Find<asyncLoadLevel>().loading;
        Assert.Equal("Loading", Application.loadedLevelName);
        Host.Frame();
        Assert.Equal("Loading...0%", loading.text);
        Host.Frame();
        Assert.Equal("Loading...90%", loading.text);
        Host.Run(0.5f);
        Assert.Equal("Level01City", Application.loadedLevelName);
        Assert.Null(Find<asyncLoadLevel>());
    }
}
