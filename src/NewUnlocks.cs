/*
 * Runs a popup that announces new unlocks, with two bouncing asterisks. It opens from
 * CheckIfUnlocked when either main-menu asterisk is active. Each close may show a native rate-us
 * dialog, depending on a PlayerPrefs flag, the total high score and how many times the popup has
 * opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUnlocks : PreviewToggler {

    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private Image[] asterisks;

    [SerializeField]
    private Image[] mainMenuAsterisks;

    [SerializeField]
    private CharacterLevel characterLevel;

    /// <summary>
    /// Counts how many times this popup has opened. ShowRatePopUp reads it on every close.
    /// </summary>
    private int showCounter = 0;

    private void Start()
    {
        // At this call showCounter is still 0, which passes the % 5 test. The rate dialog can
        // therefore appear at startup if the other checks pass.
        ClosePanel();
    }

    void BounceAsterisks()
    {
        // The punch animation loops ping-pong until ClosePanel stops it.
        iTween.PunchPosition(asterisks[0].gameObject, iTween.Hash("y", 20, "speed", 20, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
        iTween.PunchPosition(asterisks[1].gameObject, iTween.Hash("y", 20, "speed", 20, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    public void CheckIfUnlocked()
    {
        // The character level panels are refreshed first, because they decide whether the
        // main-menu asterisks are active.
        characterLevel.setActivePanels();
        if(mainMenuAsterisks[0].gameObject.activeInHierarchy || mainMenuAsterisks[1].gameObject.activeInHierarchy)
        {
            ShowInfoPanel();
        }
    }

    public override void ClosePanel()
    {
        ShowRatePopUp();
        canvas.enabled = false;
        iTween.Stop(asterisks[0].gameObject);
        iTween.Stop(asterisks[1].gameObject);
    }

    private void ShowRatePopUp()
    {
        // Once the flag is 1, the dialog never appears again.
        if (PlayerPrefs.GetInt("ratePopUpAlreadyShown".GetHashCode().ToString(), 0) == 1)
        {
            return;
        }
        if(GameService.highScoreTotal < 50)
        {
            return;
        }
        // With a total high score of at least 50, the dialog appears after the first opening and
        // after every fifth: counts 1, 5, 10 and so on.
        if (showCounter == 1 || showCounter % 5 == 0)
        {
            MobileNativeRateUs popUp = new MobileNativeRateUs("Enjoying Messy Bird?", "Tap a rate!", "Rate", "Later", "Never");

            popUp.SetAppleId("");
            popUp.SetAndroidAppUrl("https://play.google.com/apps/com.ValraFen.MessyBird");

            popUp.OnComplete += OnRatePopUpClose;

            popUp.Start();
        }
    }

    private void OnRatePopUpClose(MNDialogResult result)
    {

        //parsing result
        switch (result)
        {
            case MNDialogResult.RATED:
                //handle Rate button press
                Debug.Log("Rate Option picked");
                // Rating stores the flag as 1, so the dialog is not shown again.
                PlayerPrefs.SetInt("ratePopUpAlreadyShown".GetHashCode().ToString(), 1);
                break;
            case MNDialogResult.REMIND:
                //handle remind button press
                Debug.Log("Remind Option picked");
                // Remind keeps the flag at 0, so the dialog can come back on a later close that
                // passes the count check.
                PlayerPrefs.SetInt("ratePopUpAlreadyShown".GetHashCode().ToString(), 0);
                break;
            case MNDialogResult.DECLINED:
                //handle decline button press
                Debug.Log("Declined Option picked");
                // Declining also stores 1, so the dialog stays suppressed.
                PlayerPrefs.SetInt("ratePopUpAlreadyShown".GetHashCode().ToString(), 1);
                break;
        }
    }

    public override void ShowInfoPanel()
    {
        showCounter++;

        canvas.enabled = true;
        BounceAsterisks();
    }
}
