using UnityEngine;

/// <summary>
/// Shows the panel that fits the current state and menu. Scripts set ifRefreshGUI after they change
/// either, and the next LateUpdate clears it and refreshes the screens once.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static bool ifRefreshGUI = false;

	/// <summary>
	/// One canvas per StateManager.Menus value, in the enum's order (Main, Level, Bird, GameCenter,
	/// Popup, Pause); an entry may be left empty when the menu has no panel of its own. Hidden
	/// panels keep their objects active, since CharacterLevel finds the level panels by name and
	/// the game-over bars read the level buttons' labels.
	/// </summary>
	public Canvas[] menuPanels;
	public Canvas pausePanel;
	public CharacterLevel characterLevel;

	void LateUpdate()
	{
		if (!ifRefreshGUI)
		{
			return;
		}
		ifRefreshGUI = false;
		RefreshGUI();
	}

	void RefreshGUI()
	{
		bool gameOver = StateManager.state == StateManager.States.GameOver;

		// Closing the game-over panel turns the Popup menu back to Main, so it runs before the
		// menu panels are chosen.
		StaticVariables.instance.canvasGameOver.ShowOrNot(gameOver && StateManager.menu == StateManager.Menus.Popup);

		for (int i = 0; i < menuPanels.Length; i++)
		{
			if (menuPanels[i] != null)
			{
				menuPanels[i].enabled = gameOver && i == (int)StateManager.menu;
			}
		}
		if (pausePanel != null)
		{
			pausePanel.enabled = StateManager.state == StateManager.States.Pause;
		}

		if (gameOver && StateManager.menu == StateManager.Menus.Level)
		{
			characterLevel.setActivePanels();
		}
	}
}
