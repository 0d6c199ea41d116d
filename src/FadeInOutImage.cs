/*
 * Fades an Image out over fadeTime seconds, lowering only its alpha from full to zero, then
 * disables the Image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeInOutImage : MonoBehaviour
{
	public Image imageToFade;
	public float fadeTime = 1f;

	/// <summary>
	/// Restarts the fade from full alpha if one is already running.
	/// </summary>
	public void StartFade()
	{
		StopAllCoroutines();
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut()
	{
		float time = 0f;
		while (time < fadeTime)
		{
			imageToFade.color = new Color(imageToFade.color.r, imageToFade.color.g, imageToFade.color.b, 1f - time / fadeTime);
			yield return null;
			time += Time.deltaTime;
		}
		// The loop stops before alpha reaches zero, so zero is set here.
		imageToFade.color = new Color(imageToFade.color.r, imageToFade.color.g, imageToFade.color.b, 0f);
		imageToFade.enabled = false;
	}
}
