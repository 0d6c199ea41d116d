/*
 * Checks the moving scenery and effects around a round: the mess left by a menu tap, the scrolling
 * background and clouds, the warning bar before the end, and the failure description with the
 * bird's portrait. It also covers the title fade, the character previewer, the level picture and
 * the facing of dropped eggs. Each test reads scene objects directly through Find and
 * GameObject.Find and drives time with Host.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void ARoundScrollsTheSceneryWarnsAndNamesTheEscapedAlien()
    {
        Tap(200f, 600f);
        Transform mess = Find<MessClicker>().transform;
        // The tap's screen point, converted through the main camera, must match the mess position
        // on x and y to three decimals; z is not compared.
        Vector3 tapped = Camera.main.ScreenToWorldPoint(new Vector3(200f, 600f, 0f));
        Assert.Equal(tapped.x, mess.position.x, 3);
        Assert.Equal(tapped.y, mess.position.y, 3);
        // The mess shows almost opaque at once and has faded out fully within a second.
        Assert.True(mess.GetComponent<Renderer>().material.color.a > 0.9f);
        Host.Run(1f);
        Assert.Equal(0f, mess.GetComponent<Renderer>().material.color.a);

        Press("Play");
        Transform background = GameObject.Find("Background").transform;
        float start = background.position.x;
        Image warning = Find<ShowWarningBar>()._image;
        // The warning bar appears while the round is still in Play and is clear one frame after
        // game over.
        Rounds.PlayUntil(() => warning.color.a > 0f);
        Assert.Equal(StateManager.States.Play, StateManager.state);
        Rounds.PlayUntil(() => StateManager.state == StateManager.States.GameOver);
        Host.Frame();
        Assert.Equal(0f, warning.color.a);
        // At least one unit of leftward background movement shows that the scenery scrolled.
        Assert.True(background.position.x < start - 1f);
        Assert.True(Find<RandomSpriteSpawner>().spawnedCount > 0);
        // The clouds' animation stops at game over.
        Assert.Equal(0f, GameObject.Find("Clouds").GetComponent<Animator>().speed);

        DescriptionOfFailure failure = Find<DescriptionOfFailure>();
        CharacterControl escaped = failure.character.GetComponent<CharacterControl>();
        Assert.False(escaped.isFriend);
        Assert.True(failure.Description.activeInHierarchy);
        Assert.Equal(escaped.character.gameOverDescription, failure.TextDescription.text);
        // The escaped character is an alien, and its Character's gameOverDescription is the text
        // shown.
        Assert.Equal("He escaped and he's gorn-a eat some humans!", failure.TextDescription.text);
        Assert.Same(Find<BirdControl>().spriteRenderer.sprite, GameObject.Find("BirdPortrait").GetComponent<Image>().sprite);

        // A tap after game over adds exactly one AnimateImage under canvasPaper, which is gone
        // within half a second.
        Tap(1000f, 300f);
        Transform canvas = Find<StaticVariables>().canvasPaper.transform;
        Assert.Equal(canvas, Assert.Single(UnityEngine.Object.FindObjectsOfType<AnimateImage>()).transform.parent);
        Host.Run(0.5f);
        Assert.Null(Find<AnimateImage>());
    }

    [Fact]
    public void MenusFadeInTheTitleAndPreviewCharacters()
    {
        GameScene.Start();
        Host.Run(1.2f);
        Text title = Find<FadeInOutText>().textToFade;
        // At 1.2 s the title is partway through its fade; by 3.2 s it is opaque.
        Assert.InRange(title.color.a, 0.05f, 0.95f);
        Host.Run(2f);
        Assert.Equal(1f, title.color.a, 3);

        Press("ChooseLevel");
        // Pressing a character's button opens the previewer with that character's name and
        // animation; pressing the shown character again closes it.
        Press("policeman");
        CharacterPreviewerToggler preview = Find<CharacterPreviewerToggler>();
        Assert.True(preview.IsWindowOpen());
        Assert.Equal("policeman", preview.txtNameFriendToChange.text);
        Assert.True(preview.txtNameFriendToChange.enabled);
        Assert.False(preview.txtNameAlienToChange.enabled);
        Animator model = Find<Previewer>().anim;
        Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("policeman"));
        Press("alienGreen");
        Assert.True(preview.txtNameAlienToChange.enabled);
        Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("alienGreen"));
        Press("alienGreen");
        Assert.False(preview.IsWindowOpen());

        ChooseGFX picture = GameObject.Find("LevelPicture").GetComponent<ChooseGFX>();
        Press("NextLevel");
        // NextLevel makes the level picture show the second sprite of gfx.
        Assert.Same(picture.gfx[1], picture.sprite.sprite);
    }

    [Fact]
    public void EggsFaceForwardOnlyWhileTheBirdPushesOnOnTheRightHalf()
    {
        Press("Play");
        Transform bird = Find<BirdControl>().transform;
        // Eggs dropped while the bird is near its start have scale x of 1; once left taps push the
        // bird past x 1, new eggs have scale x of -1.
        Tap(1000f, 300f);
        Host.Frame();
        Assert.All(Eggs(), egg => Assert.Equal(1f, egg.transform.localScale.x));
        Rounds.PlayUntil(() => { Tap(200f, 300f); return bird.position.x > 1f; });
        Tap(1000f, 300f);
        Host.Frame();
        Assert.All(Eggs(), egg => Assert.Equal(-1f, egg.transform.localScale.x));
    }

    static Bomb[] Eggs()
    {
        // Eggs are the pool's bombs that are not available; an empty result fails here instead of
        // letting Assert.All pass vacuously.
        Bomb[] eggs = Array.FindAll(Find<MesserInstant>().bombs.ToArray(), egg => !egg.isAvailable());
        Assert.NotEmpty(eggs);
        return eggs;
    }
}
