/*
 * Keeps the bird selection buttons in line with levelConfig's bird availability and shows an
 * unlock popup for birds whose availability changed. Index i of buttons and texts is treated as
 * the same bird as levelConfig.birds[i].
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BirdUnlocker : MonoBehaviour
{
	public GameObject infoOnMainScreen;
	public LevelConfig levelConfig;
	public Button[] buttons;
	public Text[] texts;

	[SerializeField] private CharacterUnlocked charUnlocked;

	public void RefreshButtons()
	{
		levelConfig.refreshAvailableBirds();
		if (levelConfig.birds == null) return;
		for (int i = 0; i < levelConfig.birds.GetLength(0); ++i)
		{
			// Each bird still flagged as changed shows the popup again until HideNewAsterisk
			// clears the flag.
			if (levelConfig.birds[i].availabilityChanged)
			{
				charUnlocked.ShowNew(levelConfig.birds[i]);
			}
		}
	}

	public Button GetNextLockedBird()
	{
		levelConfig.refreshAvailableBirds();
		if (levelConfig.birds == null) return null;
		for (int i = 0; i < levelConfig.birds.GetLength(0); ++i)
		{
			// A value of 0 shows a plain button with no text; any other value dims the button and
			// shows its limitTotalPoints.
			buttons[i].image.color = levelConfig.birds[i].available == 0 ? Color.white : new Color(0.0f, 0.0f, 0.0f, 0.8f);
			texts[i].text = levelConfig.birds[i].available == 0 ? string.Empty : (""+levelConfig.birds[i].limitTotalPoints);
			// Returns the first bird with value 2 and a points limit other than -1. Buttons after
			// that index are not restyled in this call.
			if (levelConfig.birds[i].available == 2 && texts[i].text != string.Empty)
			{
				if (levelConfig.birds[i].limitTotalPoints != -1)
					return buttons[i];
			}
		}
		return null;
	}

	public void HideNewAsterisk()
	{
		for (int i = 0; i < levelConfig.birds.GetLength(0); ++i)
		{
			// Clearing the flags stops RefreshButtons from showing these birds again.
			levelConfig.birds[i].availabilityChanged = false;
		}
			infoOnMainScreen.SetActive(false);
	}
}
