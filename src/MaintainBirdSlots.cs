/*
 * Manages the bird slots. It keeps two maps, from each slot to its Bird and from each slot to that
 * bird's ID, in step with what the slots themselves hold. Init must run first: it fills both maps
 * from each slot's saved bird, puts the current main bird into the MAIN slot, and starts a
 * once-per-second cooldown loop. The preview window sets the selected bird ID, which is used when
 * filling a free slot or the slot chosen through ShowInfoPanel. Other methods unlock the next
 * slot, shorten cooldowns after a rewarded video, and check whether a main bird has been picked
 * before going to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class MaintainBirdSlots : MonoBehaviour {

    public BirdPreviewToggler birdPreviewToggler;
    /// <summary>
    /// Static, so other classes can read the current main bird ID without a reference to this
    /// component.
    /// </summary>
    public static int mainBirdID = 0;
    public BirdSlot[] birdSlots;


    [SerializeField]
    private PreviewToggler selectMainBirdWindow;

    /// <summary>
    /// Keys are added only in Init, so GetBirdInSlot throws for a slot that is not in birdSlots or
    /// before Init has run.
    /// </summary>
    private Dictionary<BirdSlot, Bird> selectedBirds = new Dictionary<BirdSlot, Bird>();
    private Dictionary<BirdSlot, int> selectedBirdsIDs = new Dictionary<BirdSlot, int>();

    private BirdSlot currentlySelectedSlot;

    private System.DateTime previousTime;
    private System.TimeSpan timeSpan;

    public void Init()
    {
        foreach(BirdSlot slot in birdSlots)
        {
            slot.Start2();
            // An ID of -1 means the slot had no bird saved.
            if (slot.previousBird != -1)
            {
                selectedBirds[slot] = StaticVariables.instance.levelConfig.birds[slot.previousBird];
            }
            else
            {
                selectedBirds[slot] = null;
            }
            selectedBirdsIDs[slot] = slot.previousBird;
            // The MAIN slot always gets StateManager.bird, even if a different bird was saved for
            // it.
            if(slot.state == BirdSlot.stateOfSlot.MAIN)
            {
                AddBirdIntoSlot(slot, StaticVariables.instance.levelConfig.birds[StateManager.bird], StateManager.bird);
            }
        }
        mainBirdID = StateManager.bird;
        StartCoroutine(CalculateCooldown());
    }

    public Bird GetBirdInSlot(BirdSlot _slot)
    {
        return selectedBirds[_slot];
    }

    public BirdSlot GetCurrentlySelectedSlot()
    {
        return currentlySelectedSlot;
    }

    public void AddBirdIntoFreeSlot()
    {
        // The bird is placed only if the level config reports it AVAILABLE and a READY slot with
        // no bird exists. Otherwise the call does nothing.
        int _birdID = birdPreviewToggler.GetSelectedBirdId();
        Bird birdOut;
        CheckIfBirdIsAvailable(_birdID, out birdOut);
        if(birdOut == null)
        {
            return;
        }
        BirdSlot slot = ReturnFreeSlot();
        if(slot == null)
        {
            return;
        }
        AddBirdIntoSlot(slot, birdOut, _birdID);
    }

    public void AddBirdIntoSelectedSlot()
    { 
        // currentlySelectedSlot is set by ShowInfoPanel and cleared by ClosePanel, so this must be
        // called while the window is open.
        AddBirdIntoSlot(currentlySelectedSlot);
    }

    void AddBirdIntoSlot(BirdSlot _slot)
    {
        // -1 lets the slot decide what to take. A null return means nothing was placed, and then
        // the maps stay unchanged.
        Bird returnBird = _slot.SelectBird(-1);
        if(returnBird != null && _slot.state == BirdSlot.stateOfSlot.MAIN)
        {
            // Placing a bird in the MAIN slot also changes the main bird ID.
            mainBirdID = birdPreviewToggler.GetSelectedBirdId();
        }
        if (returnBird != null)
        {
            selectedBirds[_slot] = returnBird;
            selectedBirdsIDs[_slot] = birdPreviewToggler.GetSelectedBirdId();
        }
    }

    public void AddBirdIntoSlot(BirdSlot _slot, Bird _bird, int _birdID)
    {
        selectedBirds[_slot] = _bird;
        selectedBirdsIDs[_slot] = _birdID;
        _slot.SelectBird(_birdID);
    }

    public void RemoveBirdFromSelectedSlot()
    {
        // The MAIN slot can never be emptied this way.
        if(currentlySelectedSlot.state == BirdSlot.stateOfSlot.MAIN)
        {
            return;
        }
        // The preview is refreshed with the slot's bird before and after removal, so the panel
        // first shows the removed bird as available and then shows whatever the slot now holds.
        birdPreviewToggler.RefreshInfo(currentlySelectedSlot.GetSelectedBird(), LevelConfig.birdReturn.AVAILABLE);
        currentlySelectedSlot.RemoveCurrentBird();
        birdPreviewToggler.RefreshInfo(currentlySelectedSlot.GetSelectedBird(), LevelConfig.birdReturn.AVAILABLE);
    }

    public void RemoveBirdFromSlot(BirdSlot slot)
    {
        // The bird entry stays with a null value while the ID entry is removed, so later reads of
        // the ID map for this slot would throw.
        selectedBirds[slot] = null;
        selectedBirdsIDs.Remove(slot);
    }

    BirdSlot ReturnFreeSlot()
    {
        // Returns the first READY slot that has no bird, or null if there is none.
        foreach(BirdSlot bS in selectedBirds.Keys)
        {
            if(bS.state == BirdSlot.stateOfSlot.READY && selectedBirds[bS] == null)
            {
                return bS;
            }
        }
        return null;
    }

    void CheckIfBirdIsAvailable(int birdID, out Bird _birdOut)
    {
        Bird outBird;
        LevelConfig.birdReturn br = StaticVariables.instance.levelConfig.getBirdWithID(birdID, out outBird);
        // Any result other than AVAILABLE yields null, which callers treat as no bird.
        if( br != LevelConfig.birdReturn.AVAILABLE)
        {
            _birdOut = null;
            return;
        }
        _birdOut = outBird;
    }

    public void RemoveCooldownTime()
    {
        // Only a completed rewarded video shortens the cooldowns, and it shortens every slot's
        // cooldown.
        HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                foreach (BirdSlot bS in birdSlots)
                {
                    bS.ShortenCooldownByPercent();
                }
            }
        };

        HZIncentivizedAd.setDisplayListener(listener);
        StaticVariables.instance.gameAdv.showRewardedVideoHeyZap();
    }
    
    IEnumerator CalculateCooldown()
    {
        // The first tick passes about zero seconds.
        previousTime = UnbiasedTime.Instance.Now();
        timeSpan = UnbiasedTime.Instance.Now() - previousTime;
        while(true)
        {
            foreach(BirdSlot bS in birdSlots)
                bS.Tick((float)timeSpan.TotalSeconds);
            previousTime = UnbiasedTime.Instance.Now();
            yield return new WaitForSeconds(1.0f);
            timeSpan = UnbiasedTime.Instance.Now() - previousTime;
        }
    }

    public void CheckIfMainIsSelected()
    {
        // Slot 0 has to hold a bird before the main menu opens. Otherwise the window for choosing
        // a main bird is shown.
        if (birdSlots[0].HasBird()) {
            StaticVariables.instance.stateManager.MainMenu();
        }
        else {
            selectMainBirdWindow.ShowInfoPanel();
        }
    }

    public bool IsFirstSlotLocked() {
        // Checks the slot at index 1.
        return birdSlots[1].state == BirdSlot.stateOfSlot.LOCKED;
    }

    public void UnlockNextLockedSlot() {
        // Unlocks only the first LOCKED slot in array order and fires the achievement once for it.
        // The loop then stops. If no slot is locked, nothing happens.
        foreach (BirdSlot slot in birdSlots) {
            if (slot.state == BirdSlot.stateOfSlot.LOCKED) {
                slot.SetStateOfTheSlot(BirdSlot.stateOfSlot.READY);
                Achievements.instance.OnNoMoreAlone();
                RefreshSlots();
                break;
            }
        }
    }

    private void RefreshSlots() {
        foreach (BirdSlot slot in birdSlots) {
            slot.RefreshState();
        }
    }

    #region Panel opening/closing

    public bool IsWindowOpen() {
        return birdPreviewToggler.gameObject.activeInHierarchy;
    }

    public void ShowInfoPanel(BirdSlot _slot)
    {
        currentlySelectedSlot = _slot;
        birdPreviewToggler.gameObject.SetActive(true);
        // With birdSelector set, the panel shows the slot's bird, or bird 0 when the slot is
        // empty.
        if (birdPreviewToggler.birdSelector)
        {
            int selectedId = _slot.GetSelectedBirdID();
            if (selectedId != -1)
            {
                birdPreviewToggler.ShowInfoPanel(selectedId);
            }
            else
            {
                birdPreviewToggler.ShowInfoPanel(0);
            }
        }
    }

    public void ClosePanel()
    {
        DeselectSlot();
        birdPreviewToggler.CloseInfoPanel();
    }

    void DeselectSlot()
    {
        currentlySelectedSlot = null;
    }
    #endregion
}
