/*
 * Fills a level preview panel from a CharacterLevelUnlocker. A locked level shows two unlock
 * paths: total points against a points limit, and the previous level's best score against a
 * high-score limit. An unlocked level shows the total and best scores with full bars. Each state
 * switches the matching group of objects on and the other group off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPreviewToggler : PreviewToggler {

    public Image fillImage;

    public Text pointLimit;
    public Text pointLimitShadow;
    public Image progress;
    public Text highLimit;
    public Text highLimitShadow;
    public Image progressHigh;
    public GameObject ifLockedTrue;
    public GameObject ifLockedFalse;

    public Text totalPoints;
    public Text bestScore;

    private int pointsLimit;
    private int highScoreLimit;

    public void RefreshInfo(CharacterLevelUnlocker unlocker)
    {
        // Both limits are saved before the state check because Locked reads them.
        pointsLimit = unlocker.levelUnlockedOnPoints;
        highScoreLimit = unlocker.levelUnlockedOnHighScore;

        if (unlocker.state == CharacterLevelUnlocker.levelStates.LOCKED)
        {
            Locked();
        }
        else
        {
            Unlocked();
        }
    }

    private void Locked()
    {
        // The shadow texts copy the main texts so that both show the same values.
        pointLimit.text = GameService.highScoreTotal + "/" + pointsLimit;
        pointLimitShadow.text = pointLimit.text;
        // The cast to float keeps this from being integer division. For example, 150 of 300 gives
        // 0.5 instead of 0.
        progress.fillAmount = (float)GameService.highScoreTotal / pointsLimit;
        highLimit.text = StaticVariables.HighScoreFromPreviousLevel + "/" + highScoreLimit + " best";
        highLimitShadow.text = highLimit.text;
        progressHigh.fillAmount = (float)StaticVariables.HighScoreFromPreviousLevel / highScoreLimit;

        // The main fill follows whichever path is closer to unlocking. For example, points at 0.5
        // and best score at 40/50 = 0.8 give a fill of 0.8.
        if (progressHigh.fillAmount > progress.fillAmount)
        {
            fillImage.fillAmount = progressHigh.fillAmount;
        }
        else
        {
            fillImage.fillAmount = progress.fillAmount;
        }

        ifLockedTrue.SetActive(true);
        ifLockedFalse.SetActive(false);
    }

    private void Unlocked()
    {
        ifLockedTrue.SetActive(false);
        ifLockedFalse.SetActive(true);

        // An unlocked level always shows full bars, whatever the scores are.
        progressHigh.fillAmount = 1;
        fillImage.fillAmount = 1;

        totalPoints.text = GameService.highScoreTotal.ToString();
        bestScore.text = GameService.highScoreCurrentLevel.ToString();
    }
}
