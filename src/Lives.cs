/*
 * Tracks the player's remaining lives for a run, starting from ResetLives, and reports from
 * RemoveLife whether play continues. A hit that leaves lives above zero swaps to another bird
 * through AdditionalBirds, shakes the camera and sets invincibility, which lasts until
 * RemoveInvincibility is called from elsewhere.
 */
using UnityEngine;

//Lives up to 3
//If you get ufo a little
//If you get alien a lot

public class Lives : MonoBehaviour {

    public enum return_value
    {
        KEEP_ON = 0,
        NO_LIVES = 1
    }
    int availableBirds;
    public int maxLives = 3;
    public int currentLives;
    public AdditionalBirds additionalBirdsScript;

    [SerializeField]
    private UnityEngine.UI.Toggle toogleGodMode;
    public return_value RemoveLife()
    {
        if (invincible)
            return return_value.KEEP_ON;
        // With the god-mode toggle on, this hit still costs a life but leaves invincible set for
        // later hits.
        invincible = toogleGodMode.isOn;
        if (currentLives >= 0)
        {
            currentLives--;
        }
        else
        {
            return return_value.NO_LIVES;
        }
        // Going from 1 life to 0 skips the bird swap and returns NO_LIVES.
        if (currentLives > 0)
        {
            if (additionalBirdsScript != null)
                additionalBirdsScript.RemoveBirdAndChangeCurrent();
            SetAsInvincible();
            ShakeCamera();
            return return_value.KEEP_ON;
        }
        return return_value.NO_LIVES;
    }
    void ShakeCamera()
    {
        MasterAudio.PlaySound("sadParrot");
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.2f, 0.2f, 0f), 0.5f);
    }

    bool invincible;

    void SetAsInvincible()
    {
        invincible = true;
    }
    public void RemoveInvincibility()
    {
        invincible = false;
    }
    public void ResetLives()
    {
        if (additionalBirdsScript != null)
            maxLives = additionalBirdsScript.GetLeftBirdsAmount() + 1;
        currentLives = maxLives;
    }
}
