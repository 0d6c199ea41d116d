/*
 * Runs a slide-show comic on its own canvas, stepping through a sprite array with previous and
 * next buttons. Going past the last slide destroys the comic object and hides its canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Comic : MonoBehaviour {

    public Canvas comicCanvas;
    public Image image;
    public Button buttonPrevious;
    public Sprite[] comic;
    int currentSlide;

    public void PreviousScene() {
        // At slide 0 the index drops to -1 and is put back, so the comic stays on the first slide.
        currentSlide--;
        if (currentSlide > -1) {
            ShowScene();
        }
        else
        {
            currentSlide++;
        }
    }

    public void NextScene() {
        currentSlide++;
        if (currentSlide < comic.Length) {
            ShowScene();
        }
        else
        {
            // Destroy only takes effect at the end of the frame, so the canvas line below still
            // runs.
            Destroy(this.gameObject);
            comicCanvas.enabled = false;
        }
    }

    private void ShowScene() {
        // The previous button is hidden only on the first slide, where it has nowhere to go.
        if (currentSlide == 0)
        {
			buttonPrevious.gameObject.SetActive(false);
		}
		else
		{
			buttonPrevious.gameObject.SetActive(true);
		}
        image.sprite = comic[currentSlide];
    }

    public void ShowCanvas() {
        currentSlide = 0;
        comicCanvas.enabled = true;
        ShowScene();
    }
}
