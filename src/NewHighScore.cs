/*
 * Shows a one-time "Wow" high-score cue during play. Update watches the shared game state and
 * scores, and ShowNewHighScore restores the image and scale before playing the sound and starting
 * the fade. The flag allows one cue per game and is cleared on GameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewHighScore : MonoBehaviour
{
    public RectTransform rectTrans;
    int previousValue;
    /// <summary>
    /// Set once the cue has fired during Play, and cleared only when the state reaches GameOver.
    /// </summary>
    bool alreadyShownOnThisGame;

    Vector3 scale;
    public Image wowImage;
    public FadeInOutImage fadeWowImage;

    void Start () 
    {
        // The cached scale is what ResetValues puts back, so Start must run before the first show.
        scale = rectTrans.transform.localScale;
    }

    public void ShowNewHighScore ()
    {
        // The reset comes before the fade so the fade starts from an opaque, unscaled image.
        ResetValues ();

        MasterAudio.PlaySound ("Wow");
        fadeWowImage.StartFade ();
    }

    void ResetValues ()
    {
        wowImage.enabled = true;
        GetComponent<RectTransform> ().transform.localScale = scale;
        wowImage.color = new Color (1, 1, 1, 1);
        wowImage.rectTransform.transform.localScale = Vector3.one;
    }
    
    void Update ()
    {
        if (StateManager.state == StateManager.States.Play) 
        {
            if (alreadyShownOnThisGame)
                return;
            
            // The check is strict: tying the level high score does not trigger the cue.
            if (GameService.highScoreCurrentLevel < GameService.scoreCurrent) 
            {
                ShowNewHighScore ();
                alreadyShownOnThisGame = true;
            }
        }
        else if (StateManager.state == StateManager.States.GameOver)
            alreadyShownOnThisGame = false;


    }

}
