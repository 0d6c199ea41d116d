/*
 * Checks the first-run comic: it opens on its first page with no previous button, pages both ways,
 * is gone after its last page and is followed by the info panel; after a finished game it appears
 * only from the Comic button.
 */
using UnityEngine;
using Xunit;

public class FirstRunTests : GameTest
{
    [Fact]
    public void TheFirstStartShowsTheComicPageByPageAndTheInfoPanel()
    {
        Comic comic = Find<Comic>();
        Assert.True(comic.comicCanvas.enabled);
        Assert.False(comic.buttonPrevious.gameObject.activeSelf);
        Press("ComicNext");
        Assert.Same(comic.comic[1], comic.image.sprite);
        Press("ComicPrevious");
        Assert.Same(comic.comic[0], comic.image.sprite);
        Assert.False(comic.buttonPrevious.gameObject.activeSelf);
        for (int i = 0; i < comic.comic.Length; i++)
        {
            Press("ComicNext");
        }
        Assert.Null(Find<Comic>());
        Press("CloseInfo");
        // Press returning false shows the info panel is gone after a single close.
        Assert.False(GameScene.Press("CloseInfo"));
    }

    [Fact]
    public void AfterAFinishedGameTheComicShowsOnlyWhenAsked()
    {
        Press("Play");
        Press("Pause");
        Press("GiveUp");
        Restart(false);
        Assert.Null(Find<Comic>());
        Assert.False(GameScene.Press("CloseInfo"));
        Press("Comic");
        Assert.True(Find<Comic>().comicCanvas.enabled);
    }
}
