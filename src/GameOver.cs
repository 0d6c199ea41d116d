/*
 * Runs the game-over screen. It fills in the score texts, updates the progress bars for the next
 * locked character and bird, counts finished games and shows new unlocks. isOpened controls which
 * calls take effect: ShowInfoPanel does nothing while the panel is open, and ClosePanel does
 * nothing while it is closed. ShowAd chooses between showing an interstitial ad and restarting
 * play straight away. A display listener restarts play after the ad is hidden or fails.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class GameOver : PreviewToggler {

    public Text CurrentScorePoints;
    public Text HighScorePoints;
    public Canvas CanvasGameOver;
    public DescriptionOfFailure descriptionOfFailure;
    public ProgresBar barToNextBird;
    public ProgresBar barToNextCharacter;
    public CharacterLevelUnlocker[] characterLevel;
    public BirdUnlocker birdUnlocker;

    [SerializeField]
    private Image prize;

    [SerializeField]
    private NewUnlocks newUnlocks;

    /// <summary>
    /// Starts as true, so ShowInfoPanel has no effect until ClosePanel has run once.
    /// </summary>
    bool isOpened = true;

    public void ShowOrNot(bool show) {
        if (show) {
            ShowInfoPanel();
        }
        else
        {
            ClosePanel();
        }
    }

    public override void ShowInfoPanel() {
        if (isOpened) {
            return;
        }

        RefreshBars();

        CurrentScorePoints.text = GameService.previouslyReachedScore.ToString();
        HighScorePoints.text = GameService.highScoreCurrentLevel.ToString();

        CanvasGameOver.enabled = true;
        PlayerFinishedGame();
        isOpened = true;

        // The prize image is visible only when GameService reports a new high score.
        if (GameService.newHighScore) {
            prize.enabled = true;
        }
        else {
            prize.enabled = false;
        }
        
        newUnlocks.CheckIfUnlocked();
    }

    IEnumerator WaitAndPlay()
    {
        // Waits one physics step before restarting play.
        yield return new WaitForFixedUpdate();
        StaticVariables.instance.stateManager.Play();
    }

    /// <summary>
    /// Restarts when the post-game ad hides or an ad fails to show, only if playAfter is set and the
    /// state is not the main menu.
    /// </summary>
    public void ShowAd(bool playAfter = false) {
        HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            if (adState.Equals("hide") && adTag.Equals(GameAdv.postGameTag))
            {
                // This is not restarted when the game-over state and the main menu are both set,
                // so an ad closed from the main menu does not start a round.
                if (playAfter && !(StateManager.state == StateManager.States.GameOver && StateManager.menu == StateManager.Menus.Main))
                {
                    StartCoroutine(WaitAndPlay());
                }
            }
            else if (adState.Equals("failed"))
            {
                if (playAfter && !(StateManager.state == StateManager.States.GameOver && StateManager.menu == StateManager.Menus.Main))
                {
                    StartCoroutine(WaitAndPlay());
                }
            }
        };

        if (StaticVariables.instance.gameAdv.removeAdsBought)
        {
            StaticVariables.instance.stateManager.Play();
            return;
        }

        // The listener is registered before any ad is shown, so that ad's hide and failed events
        // reach it.
        HZInterstitialAd.setDisplayListener(listener);
        if (StaticVariables.instance.gameAdv.removeAdsBought)
        {
            StaticVariables.instance.stateManager.Play();
            return;
        }
        // Established players (total high score over 300 and last score over 5) get an ad every
        // 5th game, and others every 7th. For example, with gamesPlayed 10 the first case shows an
        // ad, while the second finds 10 % 7 = 3 and plays straight away.
        if (GameService.highScoreTotal > 300 && GameService.previouslyReachedScore > 5)
        {
            if (StateManager.gamesPlayed % 5 == 0)
            {
                StaticVariables.instance.gameAdv.showIntestitialHeyZap(GameAdv.postGameTag);
            }
            else
            {
                StaticVariables.instance.stateManager.Play();
            }
        }
        else
        {
            if (StateManager.gamesPlayed % 7 == 0)
            {
                StaticVariables.instance.gameAdv.showIntestitialHeyZap(GameAdv.postGameTag);
            }
            else
            {
                StaticVariables.instance.stateManager.Play();
            }
        }
    }

    private void PlayerFinishedGame() {
        // This counter is stored in PlayerPrefs under the text of the string's hash code, and is
        // separate from StateManager.gamesPlayed. Each finished game adds one, and from 3000 games
        // on the persistent-player achievement fires every time.
        int gamesPlayed = PlayerPrefs.GetInt("gamesPlayed".GetHashCode().ToString(), 0);
        gamesPlayed = gamesPlayed + 1;
        if (gamesPlayed >= 3000) {
            Achievements.instance.OnPersistentPlayer();
        }
        PlayerPrefs.SetInt("gamesPlayed".GetHashCode().ToString(), gamesPlayed);
    }

    private void RefreshBars() {
        Button button = null;
        // If several unlockers match the current level, the last one decides the button.
        foreach(CharacterLevelUnlocker unlocker in this.characterLevel) {
            if (unlocker.levelName == StateManager.levelName) {
                button = unlocker.GetNextLockedCharacterButton();
            }
        }
        if (button != null) {
            barToNextCharacter.SetImage(button.GetComponent<Image>().sprite);
            // The unlock threshold is read from the button's child Text, so that text must parse
            // as a float. Progress is measured against the current level's best score.
            barToNextCharacter.SetProgress(GameService.highScoreCurrentLevel, float.Parse(button.GetComponentInChildren<Text>().text));
        }
        else {
            barToNextCharacter.HideBar();
        }

        Button bird = birdUnlocker.GetNextLockedBird();
        if (bird != null) {
            barToNextBird.SetImage(bird.image.sprite);
            // Bird progress is measured against the total high score rather than the per-level
            // score.
            barToNextBird.SetProgress(GameService.highScoreTotal, float.Parse(bird.GetComponentInChildren<Text>().text));
        }
        else {
            barToNextBird.HideBar();
        }
    }

    public override void ClosePanel() {
        if (!isOpened) {
            return;
        }

        // A popup menu state becomes the main menu when this panel closes.
        if (StateManager.menu == StateManager.Menus.Popup) {
            StateManager.menu = StateManager.Menus.Main;
        }
        descriptionOfFailure.HideDescription();
        CanvasGameOver.enabled = false;
        // Asks the GUI manager to refresh after the panel is hidden.
        GUIManager.ifRefreshGUI = true;
        isOpened = false;
    }
}
