/*
 * Keeps one level panel for each entry of StateManager.levelNames, found by object name at Start,
 * and refreshes their locked state. While the level menu is open outside play, only the panel
 * named StateManager.levelName stays active. ExitMenu steps back a level if the shown panel is
 * locked, then waits for the level to load before going to the main menu.
 */
using UnityEngine;
using System.Collections;

public class CharacterLevel : MonoBehaviour {

	public GameObject[] panels;
	GameObject activePanel;

	void Start () {
		panels = new GameObject[StateManager.levelNames.GetLength(0)];
		for(int i = 0; i < StateManager.levelNames.GetLength(0); i++)
		{
			// GameObject.Find only finds active objects, so every panel must be active when Start
			// runs.
			panels[i] = GameObject.Find(StateManager.levelNames[i]);
		}
	}

	public void setActivePanels()
	{
		// Every panel is refreshed, including hidden ones, so each unlock state is current before
		// the active panel is chosen.
		foreach(GameObject panel in panels)
		{
			CharacterLevelUnlocker levelUnlocker = panel.GetComponent<CharacterLevelUnlocker>();
			levelUnlocker.RefreshButtons(this);
			levelUnlocker.CloseDescription();
		}

		if(StateManager.state != StateManager.States.Play && StateManager.menu == StateManager.Menus.Level)
			for(int i = 0; i < panels.GetLength(0); i++)
			{
				panels[i].SetActive(panels[i].name == StateManager.levelName);
				if(panels[i].name == StateManager.levelName)
				{
					CharacterLevelUnlocker levelUnlocker = panels[i].GetComponent<CharacterLevelUnlocker>();
					levelUnlocker.RefreshButtons(this);
				}
			}
	}

	/// <summary>
	/// Returns the first active panel, or null when none is active. ExitMenu relies on one being
	/// active.
	/// </summary>
	CharacterLevelUnlocker GetLevelUnlocker()
	{
		foreach(GameObject panel in panels)
		{
			if(panel.activeInHierarchy)
				return panel.GetComponent<CharacterLevelUnlocker>();
		}
		return null;
	}

	public void ExitMenu()
	{
		if(GetLevelUnlocker().state == CharacterLevelUnlocker.levelStates.LOCKED)
			StaticVariables.instance.stateManager.PrevLevel();
		
		StartCoroutine(WaitForLevelToLoad());
	}

	private IEnumerator WaitForLevelToLoad()
	{
		// Polls once per fixed step until StateManager reports the level as loaded.
		while(!StateManager.levelLoaded)
		{
			yield return new WaitForFixedUpdate();
		}
		StaticVariables.instance.stateManager.MainMenu();
	}
}
