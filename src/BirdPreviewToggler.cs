/*
 * Drives the bird preview panel. It steps through bird ids with wraparound and shows the chosen
 * bird's sprite, name, description and lock progress. It also sets the insert and remove buttons
 * for the slot the supervisor reports as selected. The config's status decides the look: LOCKED
 * shows point progress and SELECTED tints the background green. SwitchButtons then reads that tint
 * back to tell which buttons apply. Purchases go through the bird with this panel as callback, and
 * the view refreshes when payment finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirdPreviewToggler : PreviewToggler, IPurchasable
{
    public Image imgToChange;
    public bool birdSelector;
    public Sprite[] birdsSprites;
    public GameObject ifLocked;
    public Text pointLimit;
    public Text pointLimitShadow;
    public Image progress;

    public int birdIdToCheck;
    public Text txtNameToChange;
    public Text txtDescToChange;
    [SerializeField]
    GameObject insertBirdButton;
    [SerializeField]
    GameObject removeBirdButton;
    [SerializeField]
    MaintainBirdSlots birdSlotsSupervisor;
    
    public BirdSlot[] birdSlots;
    
    [SerializeField]
    GameObject exitButton;

    public Button[] arrows;
    
    Bird currentBird;

    public Image background;

    public int GetSelectedBirdId ()
    {
        return birdIdToCheck;
    }

    public void GetPreviousBird()
    {
        // The old id is kept so that an id with no bird in the config can be undone, leaving the
        // panel on the last valid bird.
        int previousId = birdIdToCheck;
        birdIdToCheck -= 1;
        if (birdIdToCheck < 0)
        {
            // Stepping back from 0 wraps to the last index of the config's bird array; for
            // example, 5 birds gives 4.
            birdIdToCheck = StaticVariables.instance.levelConfig.birds.GetLength(0) - 1;
        }
        Bird bird;
        LevelConfig.birdReturn ret = StaticVariables.instance.levelConfig.getBirdWithID(birdIdToCheck, out bird);
        if (bird != null)
        {
            RefreshInfo (bird, ret);
        }
        else
        {
            birdIdToCheck = previousId;
        }
    }

    public void GetNextBird()
    {
        int previousId = birdIdToCheck;
        birdIdToCheck += 1;
        // Stepping past the last index wraps to 0, and an id without a bird is undone as in
        // GetPreviousBird.
        if (birdIdToCheck > StaticVariables.instance.levelConfig.birds.GetLength(0) - 1)
        {
            birdIdToCheck = 0;
        }
        Bird bird;
        LevelConfig.birdReturn ret = StaticVariables.instance.levelConfig.getBirdWithID(birdIdToCheck, out bird);
        if (bird != null)
        {
            RefreshInfo (bird, ret);
        }
        else
        {
            birdIdToCheck = previousId;
        }
    }

    void SwitchButtons ()
    {
        if (birdSlotsSupervisor.GetCurrentlySelectedSlot() == null)
            return;
        // The current slot's own bird can only be removed. A white background means RefreshInfo
        // did not get SELECTED, so the bird can be inserted. A green background on a bird that is
        // not this slot's gets neither button.
        if (birdIdToCheck == birdSlotsSupervisor.GetCurrentlySelectedSlot().GetSelectedBirdID())
        {
                ShowRemoveButton();
                HideAddButton();
        }
        else if (background.color == Color.white)
        {
            ShowAddButton();
            HideRemoveButton();
        }
        else if (birdIdToCheck != birdSlotsSupervisor.GetCurrentlySelectedSlot().GetSelectedBirdID() && 
            background.color != Color.white)
        {
            HideRemoveButton();
            HideAddButton();
        }
        
        // This check runs last, so it overrides the branches above: a MAIN slot's own bird gets no
        // buttons.
        if (birdIdToCheck == birdSlotsSupervisor.GetCurrentlySelectedSlot().GetSelectedBirdID() &&
            birdSlotsSupervisor.GetCurrentlySelectedSlot().state == BirdSlot.stateOfSlot.MAIN)
        {
            HideRemoveButton();
            HideAddButton();
        }
    }

    void Locked (Bird _bird)
    {
        // A limit of -1 marks a bird that can only be bought. Otherwise progress is the total high
        // score over the limit; for example, 1500 of 3000 shows "1500/3000" and fills half the
        // bar.
        if (currentBird.limitTotalPoints != -1)
        {
            pointLimit.text = GameService.highScoreTotal.ToString() + "/" + _bird.limitTotalPoints.ToString();
            pointLimitShadow.text = pointLimit.text;
            progress.fillAmount = (float)GameService.highScoreTotal / _bird.limitTotalPoints;
        }
        else
        {
            pointLimit.text = "buy only";
            pointLimitShadow.text= "buy only";
            progress.fillAmount = 1;   
        }
        imgToChange.color = Color.grey;
        ifLocked.SetActive(true);
    }

    void Unlocked ()
    {
        ShowAddButtons();
        imgToChange.color = Color.white;
        ifLocked.SetActive(false);
    }

    public void RefreshInfo (Bird _bird, LevelConfig.birdReturn returnedValue)
    {
        // With no bird, only the buttons are re-evaluated and the shown info stays as it was.
        if (_bird == null)
        {
            SwitchButtons();
            return;
        }
        currentBird = _bird;
        imgToChange.sprite = birdsSprites[birdIdToCheck];
        txtNameToChange.text = _bird.nameToShow;
        txtDescToChange.text = _bird.description;
    
        if (returnedValue == LevelConfig.birdReturn.LOCKED)
        {
            Locked(_bird);
        }
        else
        {
            Unlocked ();
            _bird.availabilityChanged = false;
        }

        if (returnedValue == LevelConfig.birdReturn.SELECTED)
        {
            background.color = new Color(0.51f,1f,0.61f);
        }
        else
        {
            background.color = Color.white;
        }
    
        SwitchButtons();
    }

    void GetBirdWithID (int id)
    {
        Bird currentBird;
        LevelConfig.birdReturn returnedValue = StaticVariables.instance.levelConfig.getBirdWithID(id, out currentBird);
        if (currentBird != null)
        {
            RefreshInfo(currentBird, returnedValue);
        }
    }

    public void RefreshCurrentBird ()
    {
        GetBirdWithID (birdIdToCheck);
    }

    public void ShowAddButton ()
    {
        insertBirdButton.SetActive(true);
    }

    void HideAddButton ()
    {
        insertBirdButton.SetActive(false);
    }

    public void ShowRemoveButton ()
    {
        removeBirdButton.SetActive(true);
    }

    void HideRemoveButton ()
    {
        removeBirdButton.SetActive(false);
    }

    public void ShowInfoPanel(int birdID = 0)
    {
        // Opening hides the exit button, and CloseInfoPanel restores it. In selector mode the
        // panel jumps to birdID and shows the slots' insert buttons; otherwise the arrows are
        // hidden and the panel only shows info.
        base.gameObject.SetActive(true);
        exitButton.SetActive(false);
        if (birdSelector == true)
        {
            ShowAddButtons();
            birdIdToCheck = birdID;
            GetBirdWithID(birdIdToCheck);
            SwitchButtons ();
        }
        else
        {
            foreach (Button arrow in arrows)
                arrow.gameObject.SetActive(false);
        }
    }

    public void CloseInfoPanel()
    {
        exitButton.SetActive(true);
        base.gameObject.SetActive(false);
    }

    void ShowAddButtons ()
    {
        foreach (BirdSlot slot in birdSlots)
        {
            slot.ShowInsertBirdButton();
        }
    }

    void HideAddButtons ()
    {
        foreach (BirdSlot slot in birdSlots)
        {
            slot.HideInsertBirdButton();
        }
    }

    public void BuyBird ()
    {
        // This panel is passed as the purchase callback, so OnPaymentFinished reloads the current
        // bird's state afterwards.
        currentBird.BuyBird(new IPurchasable[] { this });
    }

    public void OnPaymentFinished()
    {
        Debug.Log(currentBird.nameToShow + " bought.");
        RefreshCurrentBird();
    }
}
