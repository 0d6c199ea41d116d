/*
 * Mirrors the shared list of following birds into a row of UI images while the accept canvas is
 * shown. Once the list empties it hides the images and closes the canvas. ShowCanvas stores the
 * list reference itself, so removals made elsewhere appear on the next LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdditionaBirdsGUI : MonoBehaviour 
{	
	public Canvas canvasAcceptBirds;
	public Image[] birdsImages;
	List<FollowingBird> followingBirds;

		void LateUpdate () 
		{
		if (canvasAcceptBirds == null || followingBirds == null)
		{
			return;
		}
		if (followingBirds.Count > 0 && canvasAcceptBirds.enabled == true)
		{
			int birdsImagesIter = 0;
			foreach (FollowingBird bird in followingBirds)
			{
				birdsImages[birdsImagesIter].sprite = bird.spriteRenderer.sprite;
				birdsImages[birdsImagesIter].enabled = true;
				birdsImagesIter++;
			}
			// Images past the bird count are hidden; for example, two birds with four images
			// disables images 2 and 3.
			for (int i = birdsImagesIter; i < birdsImages.Length; i++)
			{
				birdsImages[i].enabled = false;
			}
		}
		else if (followingBirds.Count == 0 && canvasAcceptBirds.enabled == true)
		{
			foreach(Image img in birdsImages)
			{
				img.enabled = false;
			}
			CloseCanvas();
		}
	}

	public void SetBirdsImages (List<FollowingBird> _followingBirds)
	{
		followingBirds = _followingBirds;
	}

	public void CloseCanvas ()
	{
		canvasAcceptBirds.enabled = false;
	}

	public void ShowCanvas (List<FollowingBird> _followingBirds)
	{
		canvasAcceptBirds.enabled = true;
		SetBirdsImages(_followingBirds);
	}
}
