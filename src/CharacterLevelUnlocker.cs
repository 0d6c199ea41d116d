/*
 * Decides whether one level's panel is locked and shows that on its buttons and arrows.
 * RefreshButtons unlocks the level when it has been purchased, when the previous level's stored
 * high score reaches levelUnlockedOnHighScore, or when the total high score reaches
 * levelUnlockedOnPoints. Otherwise it locks the level. For the currently selected level, it also
 * refreshes the per-character buttons from levelConfig. As an IPurchasable, BuyLevel hands itself
 * to the payment service and OnPaymentFinished unlocks and refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterLevelUnlocker : MonoBehaviour, IPurchasable {

	public int levelUnlockedOnPoints; //points
	public int levelUnlockedOnHighScore; //points
	public levelStates state;

	public enum levelStates
	{
		LOCKED = 0,
		UNLOCKED = 1,
	}
	/// <summary>
	/// Runs on every refresh of an unlocked level, so the achievement calls repeat. A level is
	/// matched to its achievement by a substring of its name.
	/// </summary>
	void UnlockLevel()
	{
		state = levelStates.UNLOCKED;
		arrowPlay.gameObject.SetActive(true);
		arrowToNextLevel.gameObject.SetActive(true);
		levelDescription.RefreshInfo(this);

		//handling achievements
		if(levelName.Contains("02"))
			Achievements.instance.OnLevelMexico();

		if(levelName.Contains("03"))
			Achievements.instance.OnLevelAsia();

		if(levelName.Contains("04"))
			Achievements.instance.OnLevelArctic();
		
	}
	void LockLevel()
	{
		state = levelStates.LOCKED;
		
		// buttons and texts are parallel arrays, and texts must be at least as long as buttons.
		for(int i = 0; i < buttons.GetLength(0); i++)
		{
			buttons[i].enabled = false;
			buttons[i].image.color = new Color(0, 0, 0, 0.8f);
			texts[i].text = "";
		}
		
		arrowPlay.gameObject.SetActive(false);
		arrowToNextLevel.gameObject.SetActive(false);
		levelDescription.RefreshInfo(this);
		levelDescription.ShowInfoPanel();
	}

	public Button arrowPlay;
	public Button arrowToNextLevel;
	public Button arrowToPreviousLevel;
	public bool hasNext = true;
	public bool hasPrevious = true;
	public string levelName;
	public LevelConfig levelConfig;
	public Button[] buttons;
	public Text[] texts;
	public LevelPreviewToggler levelDescription;
	public CharacterLevelUnlocker nextLevelUnlocker;
	public CharacterLevelUnlocker prevLevelUnlocker;
	public int currentHighScore;
	public Sprite[] arrowSprites;
	/// <summary>
	/// Start index for GetNextLockedCharacterAndID. Only that method changes it, and it never moves
	/// backwards.
	/// </summary>
	int previousLockedCharacter = 0;

	public void ShowDescription()
	{
		levelDescription.ShowInfoPanel();
	}

	public void CloseDescription()
	{
		levelDescription.ClosePanel();
	}

	public void RefreshButtons(object sender)
	{
		if(StaticVariables.instance.gamePayment.IsProductPurchased(levelName))
		{
			UnlockLevel();
		}
		
		// A previous level's high score can unlock this level even when the total points are too
		// low.
		if(state == levelStates.LOCKED)
			if(prevLevelUnlocker != null &&
			   prevLevelUnlocker.currentHighScore >= levelUnlockedOnHighScore)
			{
				UnlockLevel();
			}
		
		// For example, with levelUnlockedOnPoints 1000 and highScoreTotal 800, a still-locked
		// level is locked again here. Once unlocked by any rule, it takes the else branch.
		if(GameService.highScoreTotal < levelUnlockedOnPoints
		   && state == levelStates.LOCKED)
		{
			LockLevel();
			MaintainArrows();
		}
		else
		{
			UnlockLevel();
			
			// Panels other than the selected level stop here, without arrow or character updates.
			if(StateManager.levelName != levelName)
				return;
			
			MaintainArrows();
			currentHighScore = (int)GameService.highScoreCurrentLevel;
			levelConfig.refreshAvailableCharacters("" + this + "RefreshButtons()");
			// levels is indexed by level name. A null entry leaves the character buttons
			// unchanged, and there must be at least as many buttons as characters.
			Character[] charactersInLevel = (Character[])levelConfig.levels[levelName];
			if(charactersInLevel != null)
			for(int i = 0; i < charactersInLevel.GetLength(0); i++)
			{
				// A LOCKABLE character gets an enabled white button. Any other state gets a dark
				// overlay showing its limitPoints.
				buttons[i].enabled = charactersInLevel[i].available == Character.Availiables.LOCKABLE;
				buttons[i].image.color = (charactersInLevel[i].available == Character.Availiables.LOCKABLE ? Color.white : new Color(0, 0, 0, 0.8f));
				texts[i].text = (charactersInLevel[i].available == Character.Availiables.LOCKABLE ? "" : "" + charactersInLevel[i].limitPoints);
				if(charactersInLevel[i].availabilityChanged)
				{
					buttons[i].gameObject.GetComponent<CharacterUnlocked>().ShowNew(charactersInLevel[i]);
				}
			}
		}
	}

	/// <summary>
	/// Updates the buttons in order and returns the first one whose character is not LOCKABLE.
	/// Returns null when there is none.
	/// </summary>
	public Button GetNextLockedCharacterButton()
	{
		levelConfig.refreshAvailableCharacters("" + this + "GetNextLockedCharacter");
		Character[] charactersInLevel = (Character[])levelConfig.levels[levelName];
		if(charactersInLevel != null)
			for(int i = 0; i < charactersInLevel.GetLength(0); i++)
			{
				buttons[i].enabled = charactersInLevel[i].available == Character.Availiables.LOCKABLE;
				buttons[i].image.color = (charactersInLevel[i].available == Character.Availiables.LOCKABLE ? Color.white : new Color(0, 0, 0, 0.8f));
				texts[i].text = (charactersInLevel[i].available == Character.Availiables.LOCKABLE ? "" : "" + charactersInLevel[i].limitPoints);
				if(!buttons[i].enabled)
				{
					return buttons[i];
				}
			}
		return null;
	}

	/// <summary>
	/// Finds the first character from the remembered index that is CLOSED and needs more than the
	/// current score. The index stays on the match, so repeated calls return the same character
	/// until it no longer qualifies. Returns -1 and null when nothing matches.
	/// </summary>
	public int GetNextLockedCharacterAndID(out Character _char)
	{
		Character[] charactersInLevel = (Character[])levelConfig.levels[levelName];
		if(charactersInLevel != null)
		{
			for(int i = previousLockedCharacter; i < charactersInLevel.GetLength(0); i++)
			{
				if(charactersInLevel[i].limitPoints > GameService.scoreCurrent &&
					charactersInLevel[i].available == Character.Availiables.CLOSED)
				{
					_char = charactersInLevel[i];
					previousLockedCharacter = i;
					return i;
				}
			}
		}
		_char = null;
		return -1;
	}

	public Button GetButtonWithID(int id)
	{
		return buttons[id];
	}

	void MaintainArrows()
	{
		if(hasNext)
		{
			if(state == levelStates.UNLOCKED)
			{
				arrowToNextLevel.gameObject.SetActive(true);
				// A hasNext level needs nextLevelUnlocker. arrowSprites[0] marks an unlocked next
				// level and [1] a locked one.
				if(nextLevelUnlocker.state == levelStates.UNLOCKED)
				{
					arrowToNextLevel.image.sprite = arrowSprites[0];
				}
				else
				{
					arrowToNextLevel.image.sprite = arrowSprites[1];
				}
			}else
				arrowToNextLevel.gameObject.SetActive(false);
		}
		else arrowToNextLevel.gameObject.SetActive(false);
		
		if(hasPrevious)
		{
			arrowToPreviousLevel.gameObject.SetActive(true);
		}
		else arrowToPreviousLevel.gameObject.SetActive(false);
	}

	public void BuyLevel()
	{
		StaticVariables.instance.gamePayment.PurchaseProduct(levelName, new IPurchasable[] { this });
	}

	public void OnPaymentFinished()
	{
		UnlockLevel();
		RefreshButtons(this);
	}
}
