/*
 * Manages one bird slot that moves between LOCKED, READY, COOLDOWN and MAIN and holds at most one
 * selected bird. It keeps its state, cooldown start and last bird in PlayerPrefs, so a cooldown
 * keeps counting while the app is closed. Start2 must be called to load the saved data and apply
 * the state while init is still set. Each state routine updates the grey overlay and buttons and
 * then saves. A selected bird is registered with AdditionalBirds, or becomes the main bird in a
 * MAIN slot. AdditionalBirds puts the slot on cooldown after that bird takes over, and Tick,
 * called from outside, counts the cooldown down to READY.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class BirdSlot : MonoBehaviour, IPurchasable
{
    public enum stateOfSlot
	{
        MAIN, READY, COOLDOWN, LOCKED
    }; 
    public stateOfSlot state = stateOfSlot.LOCKED;
    public string birdSlotId;
    /// <summary>
    /// Cooldown length in seconds; currentCooldownTime counts up to it.
    /// </summary>
    public float cooldownTime = 60f;

    public MaintainBirdSlots birdSlotsSupervisor;
    float currentCooldownTime=0;
    DateTime cooldownStarted;

    public Image BirdImage;
    public Image Grey;
    public Button WatchAd;
    public Text TimeLeft;
    public Button InsertBird;
    public Image Lock;

    public GameObject buyButton;

    Bird _bird;

    [SerializeField]
    private string slotPaymentID;

    /// <summary>
    /// Bird id that EnableSlot puts back into the slot after a cooldown; it is saved under the
    /// hashed id plus "2".
    /// </summary>
    public int previousBird = -1;
    int selectedBirdID = -1;
    /// <summary>
    /// Stays true until Start2 finishes, so SetSlotOnCooldown keeps the restored cooldown start
    /// instead of resetting it to now.
    /// </summary>
    bool init = true;

    public void Start2()
    {
        Init();
        SetStateOfTheSlot(state);
        init = false;
    }

    public int GetSelectedBirdID ()
    {
        return selectedBirdID;
    }

    public Bird GetSelectedBird ()
    {
        return _bird;
    }

    // returns if the slot has a bird currently selected
    public bool HasBird ()
    {
        if (selectedBirdID != -1)
            return true;
        return false;
    }

    /// <summary>
    /// An unpurchased paid slot is LOCKED; otherwise the saved state is loaded, with LOCKED as the
    /// default.
    /// </summary>
    void Init ()
    {
        if (state == stateOfSlot.MAIN)
        {
            return;
        }
        // Keys are the hashed slot id for the cooldown start, the same plus "1" for the state, and
        // plus "2" for the previous bird.
        previousBird = PlayerPrefs.GetInt(HashSlotID() + "2", -1);

        // A slot with a payment product that has not been purchased stays LOCKED, but only once
        // the purchase manager is initialised; otherwise the saved state applies.
        if (UM_InAppPurchaseManager.instance.IsInited && slotPaymentID != null &&
            !StaticVariables.instance.gamePayment.IsProductPurchased(slotPaymentID))
        {
            state = stateOfSlot.LOCKED;
        }else
        {
            state = (BirdSlot.stateOfSlot) PlayerPrefs.GetInt(HashSlotID() + "1", (int)stateOfSlot.LOCKED);
        }

        if (state == stateOfSlot.LOCKED)
        {
            return;
        }
        // For an unlocked slot the saved time overrides the saved state. No entry starts a
        // cooldown now, and "0" means READY. Any other value is a binary DateTime from which
        // elapsed seconds are computed; a start saved 50 s ago gives currentCooldownTime 50.
        string SavedLocalTime = PlayerPrefs.GetString(HashSlotID(), "error");
        if (SavedLocalTime == "error")
        {
            currentCooldownTime = 0;
            cooldownStarted = UnbiasedTime.Instance.Now();
            state = stateOfSlot.COOLDOWN;
        }
        else if (SavedLocalTime != "0")
        {
            DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(SavedLocalTime));
            cooldownStarted = oldDate;
            TimeSpan timeSinceLastPlayed = UnbiasedTime.Instance.Now() - oldDate;
            currentCooldownTime = Convert.ToSingle(timeSinceLastPlayed.TotalSeconds);
            state = stateOfSlot.COOLDOWN;
        }
        else
        {
            state = stateOfSlot.READY;
        }
    }

    string HashSlotID ()
    {
        return (birdSlotId.GetHashCode().ToString());
    }
    void OnApplicationPause ()
    {
        // While stats are being reset the slot skips saving, but UnbiasedTime is still notified.
        if (StaticVariables.resetStats)
        {
            UnbiasedTime.Instance.OnApplicationQuit2();
            return;
        }
        SaveStateAndCooldownTime ();
        UnbiasedTime.Instance.OnApplicationQuit2();
    }

    void OnApplicationQuit ()
    {
        if (StaticVariables.resetStats)
        {
            UnbiasedTime.Instance.OnApplicationQuit2();
            return;
        }
        SaveStateAndCooldownTime ();
        UnbiasedTime.Instance.OnApplicationQuit2();
    }

    public void RefreshState ()
    {
        SetStateOfTheSlot(state);
    }

    public void SetStateOfTheSlot (stateOfSlot _state)
    {
        // MAIN only records the state; the other states run routines that also update the overlay
        // and buttons and save.
        switch (_state)
        {
            case stateOfSlot.MAIN:
                state = _state;
                break;
            case stateOfSlot.LOCKED:
                LockSlot ();
                break;
            case stateOfSlot.COOLDOWN:
                SetSlotOnCooldown ();
                break;
            case stateOfSlot.READY:
                EnableSlot ();
                break;
        }
    }
    void SaveStateAndCooldownTime ()
    {
        PlayerPrefs.SetInt(HashSlotID() + "1", (int) state);
        if (state == stateOfSlot.COOLDOWN)
        {
            // A cooldown is stored as its start time: now minus the whole seconds elapsed. For
            // example, 20.7 s elapsed stores now minus 20 s, so Init later counts offline time as
            // elapsed too.
            TimeSpan timeSince = new TimeSpan(0, 0, (int)currentCooldownTime);
            cooldownStarted = cooldownStarted - timeSince;
            DateTime newDate = UnbiasedTime.Instance.Now() - timeSince;
            PlayerPrefs.SetString (HashSlotID(), newDate.ToBinary().ToString());
        }
        else
        {
            PlayerPrefs.SetString (HashSlotID(), "0");
        }
        
        // A previous bird of -1 is not written, so the stored value stays as it was.
        if (previousBird != -1)
        {
            PlayerPrefs.SetInt(HashSlotID() + "2", previousBird);
        }
    }

    void ShowBirdImage ()
    {
        BirdImage.enabled = true;
    }

    void HideBirdImage ()
    {
        BirdImage.enabled = false;
    }

    void HideAdButton ()
    {
        WatchAd.gameObject.SetActive(false);
    }

    // this button is the one that triggers the ad

    void ShowAdButton ()
    {
        WatchAd.gameObject.SetActive(true);
    }

    // this button is the one used for selecting a bird

    public void ShowInsertBirdButton ()
    {
        // The insert button appears only in READY or MAIN state, whoever asks for it.
        if (state == stateOfSlot.READY || state == stateOfSlot.MAIN)
            InsertBird.gameObject.SetActive(true);
    }

    public void HideInsertBirdButton ()
    {
        InsertBird.gameObject.SetActive(false);
    }

    void HideTimeLeft ()
    {
        TimeLeft.enabled = false;
    }

    void ShowTimeLeft ()
    {
        TimeLeft.enabled = true;
    }

    void HideLock ()
    {
        Lock.gameObject.SetActive(false);   
    }

    void ShowLock ()
    {
        Lock.gameObject.SetActive(true);
    }

    public void LockSlot ()
    {
        state = stateOfSlot.LOCKED;
        Grey.fillAmount = 1f;
        HideAdButton ();
        HideInsertBirdButton ();
        HideTimeLeft ();
        ShowLock ();
        // The buy button is offered only once the supervisor reports the first slot unlocked.
        if (birdSlotsSupervisor.IsFirstSlotLocked() == false)
        {
            SwitchAllowDenyUserToBuySlot();
        }
        SaveStateAndCooldownTime();
    }

    public void SwitchAllowDenyUserToBuySlot ()
    {       
        // MAIN slots leave the buy button as it is.
        if (state == stateOfSlot.LOCKED)
        {
            buyButton.SetActive(true);
        }
        else if (state != stateOfSlot.MAIN)
        {
            buyButton.SetActive(false);   
        }
    }
    

    public void SetSlotOnCooldown ()
    {
        // The bird is released before the cooldown starts, and its id becomes previousBird for
        // EnableSlot to restore.
        RemoveCurrentBird();

        // With the remove-ads product purchased there is no cooldown, and the slot goes straight
        // to READY.
        if (StaticVariables.instance.gamePayment.IsProductPurchased("pmt_remove_ads") == true)
        {
            Debug.Log ("RemoveAds ready");
            SetStateOfTheSlot(stateOfSlot.READY);
            return;
        }

        if (init == false)
            this.cooldownStarted = UnbiasedTime.Instance.Now();
        state = stateOfSlot.COOLDOWN;
        Grey.fillAmount = 1f;
        ShowAdButton ();
        HideInsertBirdButton ();
        SwitchAllowDenyUserToBuySlot();
        ShowTimeLeft ();
        HideLock ();

        SaveStateAndCooldownTime ();
    }

    /// <summary> Makes the current bird available for selection again and removes it from this slot </summary>
    public void RemoveCurrentBird ()
    {
        if (this._bird == null)
            return;
        // The bird is marked selectable again and dropped from the additional birds map before the
        // slot forgets it.
        this._bird.BirdAvailableForSelect(true);
        StaticVariables.instance.additionalBirds.RemoveBird(selectedBirdID);
        ResetSlot();
    }

    private void ResetSlot ()
    {
        previousBird = selectedBirdID;
        selectedBirdID = -1;
        _bird = null;

        birdSlotsSupervisor.RemoveBirdFromSlot(this);
        HideBirdImage();
    }

    public void EnableSlot ()
    {
        state = stateOfSlot.READY;
        Grey.fillAmount = 0f;
        HideAdButton ();
        ShowInsertBirdButton ();
        HideTimeLeft ();
        HideLock ();
        SwitchAllowDenyUserToBuySlot();

        // Puts the bird used before cooldown back into an empty slot.
        if (previousBird != -1 && !HasBird())
        {
            Bird ret;
            StaticVariables.instance.levelConfig.getBirdWithID(previousBird, out ret);
            birdSlotsSupervisor.AddBirdIntoSlot(this, ret, previousBird);
        }
        SaveStateAndCooldownTime ();
    }

    IEnumerator CalculateCooldown ()
    {
        if (state != stateOfSlot.COOLDOWN)
            yield return null;
        while (currentCooldownTime < cooldownTime)
            {
                float _timeLeft = cooldownTime - currentCooldownTime;
                SetGreyValue ((1f - currentCooldownTime / cooldownTime));
                string minutes = Mathf.FloorToInt (_timeLeft / 60f).ToString ("00");
                string seconds = Mathf.FloorToInt (_timeLeft % 60f).ToString ("00");
                TimeLeft.text = minutes + ":" + seconds;
                currentCooldownTime += Time.deltaTime;
                Debug.Log (currentCooldownTime);
                yield return new WaitForFixedUpdate ();
            }
            Debug.Log ("CalculateCooldown ready");
            SetStateOfTheSlot(stateOfSlot.READY);
            currentCooldownTime = 0;
    }

    public void Tick (float deltaTime)
    {
        if (state != stateOfSlot.COOLDOWN)
            return;
        if (currentCooldownTime < cooldownTime)
        {
            // With cooldownTime 60 and 15 s elapsed, the overlay fills 0.75 and the label reads
            // "00:45"; with 125 s left it reads "02:05".
            float _timeLeft = cooldownTime - currentCooldownTime;
            SetGreyValue ((1f - currentCooldownTime / cooldownTime));
            string minutes = Mathf.FloorToInt (_timeLeft / 60f).ToString ("00");
            string seconds = Mathf.FloorToInt (_timeLeft % 60f).ToString ("00");
            TimeLeft.text = minutes + ":" + seconds;
            currentCooldownTime += deltaTime;
        }
        else
        {
            Debug.Log ("tick ready");
            // Once elapsed reaches cooldownTime the slot turns READY, which also restores
            // previousBird, and the counter restarts at 0.
            SetStateOfTheSlot(stateOfSlot.READY);
            currentCooldownTime = 0;
        }
    }

    // used by ads, to reduce cooldown
    public void ShortenCooldownByPercent ()
    {
        // With the factor 1 this brings elapsed up to cooldownTime, up to float rounding, so Tick
        // ends the cooldown almost at once.
        currentCooldownTime += (cooldownTime - currentCooldownTime) * 1f;
        SaveStateAndCooldownTime();
    }

    void SetGreyValue (float value)
    {
        Grey.fillAmount = value;
    }

    /// <summary> Selecting birds into the slots. </summary>
    /// <returns> Bird selected or null if user did select the same bird or the birdID is the mainBirdID </returns>
    /// <param name="ID"> The ID of the bird you want to select. If not specified,
    /// it takes the ID from the preview toggler based on user's choice </param>
    public Bird SelectBird(int ID = -1)
    {
        int id;
        if (ID == -1)
        {
            id = birdSlotsSupervisor.birdPreviewToggler.GetSelectedBirdId();
        }
        else
        {
            id = ID;    
        }

        Bird _birdAttempt;
        LevelConfig.birdReturn returnedVal = StaticVariables.instance.levelConfig.getBirdWithID(id, out _birdAttempt);

        // Any bird the config does not report AVAILABLE is refused. If it is this slot's own bird,
        // the preview is shown as AVAILABLE again, and a non-MAIN slot drops whatever bird it
        // holds.
        if (returnedVal != LevelConfig.birdReturn.AVAILABLE)
        {
            if (this._bird == _birdAttempt)
            {
                birdSlotsSupervisor.birdPreviewToggler.RefreshInfo (_birdAttempt, LevelConfig.birdReturn.AVAILABLE);
            }
            if (state != stateOfSlot.MAIN)
                RemoveCurrentBird();
            return null;
        }
        // An AVAILABLE bird equal to the one held just clears the slot, while a different one
        // replaces it.
        if (this._bird != _birdAttempt)
        {
            RemoveCurrentBird();
        }
        else
        {
            RemoveCurrentBird();
            return null;
        }

        this._bird = _birdAttempt;
        this._bird.BirdAvailableForSelect(false);
        selectedBirdID = id;

        birdSlotsSupervisor.birdPreviewToggler.RefreshInfo (this._bird, LevelConfig.birdReturn.SELECTED);
        // The slot image uses the preview toggler's sprite array, indexed by bird id.
        BirdImage.sprite = birdSlotsSupervisor.birdPreviewToggler.birdsSprites[selectedBirdID];
        ShowBirdImage();

        // spawn additional birds for player to use if player has the bird not selected
        if (state != stateOfSlot.MAIN)
        {
            // The id and slot go into the map that InitializeFollowingBirds later reads; a MAIN
            // slot instead makes this bird the player's bird.
            StaticVariables.instance.additionalBirds.AddFollowingBirds(selectedBirdID, this);
        }
        else
        {
            StaticVariables.instance.stateManager.setBird(selectedBirdID);
        }
        previousBird = id;
        return _bird;
    }

    public void BuySlot ()
    {
        // The slot itself is the purchase callback, and OnPaymentFinished enables it.
        StaticVariables.instance.gamePayment.PurchaseProduct(slotPaymentID, new IPurchasable[] { this });
    }

    public void OnPaymentFinished ()
    {
        EnableSlot();
    }
}
