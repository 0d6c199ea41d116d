/*
 * Fades a UI Text in or out with coroutines, and can shrink or grow its RectTransform during the
 * fade. Start works out the delay between steps and can begin the fade by itself. StartFade starts
 * each enabled fade, so both run at the same time if both flags are set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeInOutText : MonoBehaviour {
    public bool startOnAwake;

    public Text textToFade;
    public RectTransform rectTrans;

    public bool fadeIn;
    public float fadeInTime;
    private float fadeInTimeStep;

    public bool fadeOut;
    public float fadeOutTime;
    private float fadeOutTimeStep;

    public bool scale;
    public float fadeScaler = 0.01f;
    public float scaleMultiplier = 0.1f;

    void Start() {
        // WaitForSeconds uses scaled time, so a paused time scale would freeze the fade; Start
        // sets it back to normal first.
        Time.timeScale = 1;
        // Alpha changes by fadeScaler on each step, and each step waits time/255. For example,
        // with fadeInTime 2.55 and fadeScaler 0.01 there are about 100 steps of 0.01 s, which is
        // roughly 1 s in total.
        fadeInTimeStep = fadeInTime / 255;
        fadeOutTimeStep = fadeOutTime / 255;
        if (startOnAwake) {
            StartFade();
        }
    }

    IEnumerator FadeIn() {
        float i = 0f;
        while (i < 1.0f) {
            if (1f - textToFade.color.a < 1f - i) {
                i = 1f;
            }
            textToFade.color = new Color(textToFade.color.r, textToFade.color.g, textToFade.color.b, i);

            if (scale) {
                // The text shrinks while it fades in. FadeOut grows it by the same amount on each
                // step.
                rectTrans.localScale -= Vector3.one * scaleMultiplier;
            }

            yield return new WaitForSeconds(fadeInTimeStep);
            i += fadeScaler;
        }
    }
    IEnumerator FadeOut() {
        float i = 1f;
        while (i > 0.0f) {
            textToFade.color = new Color(textToFade.color.r, textToFade.color.g, textToFade.color.b, i);

            if (scale) {
                rectTrans.localScale += Vector3.one * scaleMultiplier;
            }

            yield return new WaitForSeconds(fadeOutTimeStep);
            i -= fadeScaler;
        }
        // The loop stops after setting a small positive alpha. This forces the text to become
        // fully transparent.
        if (textToFade.color.a > 0f) {

            textToFade.color = new Color(textToFade.color.r, textToFade.color.g, textToFade.color.b, 0f);
        }
    }
    IEnumerator Wait(float time) {
        yield return new WaitForSeconds(time);
    }

    public void StartFade() {
        if (fadeIn) {
            StartCoroutine(FadeIn());
        }
        if (fadeOut) {
            StartCoroutine(FadeOut());
        }
    }
}
