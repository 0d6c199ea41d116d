/*
 * Keeps the game's level, play state, menu and bird in static fields, on an object that survives
 * scene loads. Start restores saved values from PlayerPrefs, initialises the services and loads
 * the first level. After Start, every change of state goes through setState. Moving to GameOver
 * from Play or Pause pushes the high score and saves achievements, and each GameOver flags the
 * next Play to reset the score, the bird's position and the level. Update eases time to a stop
 * after a game ends. Most methods set GUIManager.ifRefreshGUI so the GUI redraws.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class StateManager : MonoBehaviour
{
	public static string[] levelNames = new string[] { "Level01City", "Level02Mexico", "Level03Asia", "Level04Arctic" };
	public enum States { Play, GameOver, Pause };
	public enum Menus { Main, Level, Bird, GameCenter, Popup, Pause };

	public static int level;
	public static States state;
	public static Menus menu;
	public static bool invincibility = false;
	public static float missHitIncSpeed = 0.0f;

	/// <summary>
	/// Half the screen size in pixels, recomputed on each read; for example, a width of 1080 gives
	/// 540.
	/// </summary>
	public static int screenXSplit { get { return UnityEngine.Screen.width / 2; } }
	public static int screenYSplit { get { return UnityEngine.Screen.height / 2; } }

	public static Hashtable ht;

	public static int bird = -1;
	public static string birdName { get { return string.Empty; } }

	private static float endMotionTime = 0.8f;
	private static float endMotionTmp = 0.0f;
	private static bool gameShouldReset = false;
	public static int gamesPlayed = 0;

	/// <summary>
	/// Indexes levelNames directly, so level must stay within 0 to levelCount - 1.
	/// </summary>
	public static string levelName { get { return levelNames[level]; } }
	/// <summary>
	/// For this one-dimensional array this is its length, 4.
	/// </summary>
	public static int levelCount { get { return levelNames.GetLength(0); } }
	public static bool levelLoaded = false;

	public LevelConfig levelConfig;
	private AsyncOperation async = null;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	public void Start()
	{
		// The saved state matters only as the "previous" state for setState below: if it was Play
		// or Pause, the forced GameOver pushes a high score and saves achievements.
		state = (States)PlayerPrefs.GetInt("state", (int)States.GameOver);
		level = 0;
		menu = (Menus)PlayerPrefs.GetInt("menu", (int)Menus.Main);
		bird = PlayerPrefs.GetInt("bird", 0);

		// These run before setLevel, which asks gameAdv to fetch an interstitial.
		StaticVariables.instance.gameService.Init();
		StaticVariables.instance.gamePayment.Init();
		StaticVariables.instance.gameAdv.Init();

		setLevel(level);

		// The slots load their saved states before the refresh may unlock the first one.
		FindObjectOfType<MaintainBirdSlots>().Init();
		StaticVariables.instance.levelConfig.refreshAvailableBirds();

		setState(States.GameOver);
		// setState(GameOver) has just zeroed endMotionTmp, so this resets it to the end value.
		// Update then computes a speed of 1 - 0.8/0.8 = 0, so no slow-down plays at startup.
		endMotionTmp = endMotionTime;
	}

	// Update is called once per frame
	void Update()
	{
		if (StateManager.state == States.GameOver && StaticVariables.speedOfTime != 0)
		{
			if (StaticVariables.speedOfTime < 0.1f)
			{
				StaticVariables.speedOfTime = 0;
			}
			else
			{
				// Speed falls as endMotionTmp grows. At 0.4 of 0.8 the speed is 0.5; at 0.76 it is
				// 0.05, and the next frame snaps it to 0.
				StaticVariables.speedOfTime = 1.0f - (endMotionTmp / endMotionTime);
			}
			// Capped at endMotionTime so the ratio never exceeds 1 and the speed never goes
			// negative.
			endMotionTmp = Mathf.Min(endMotionTmp + Time.deltaTime * StaticVariables.speedOfTime, endMotionTime);
		}

		if (menu == Menus.Main)
		{
			if (Input.GetKeyDown(KeyCode.Escape)) // It's back button when playing on phones (or Esc on pc)
			{
				// Quitting is allowed only from the main menu.
				Application.Quit();
			}
		}
	}

	public void Play()
	{
		setState(States.Play);

		// gameShouldReset, set by every transition to GameOver, makes this Play start a fresh run.
		if (state == States.GameOver || gameShouldReset)
		{
			GameService.newHighScore = false;

			GameService.scoreCurrent = 0;
			StaticVariables.instance.birdControl.MoveToStartingPosition();
			// Reloads the level scene even when it is already loaded, which rebuilds it for the
			// new run.
			setLevel(level);
			gamesPlayed++;
			gameShouldReset = false;
		}
	}

	public void MainMenu()
	{
		menu = StateManager.Menus.Main;

		PlaylistController playlistController = MasterAudio.OnlyPlaylistController;
		// Play pauses this playlist, so here it is resumed. A stopped playlist is restarted, and
		// any other state is left alone.
		if (playlistController.PlaylistState == PlaylistController.PlaylistStates.Paused)
		{
			MasterAudio.ResumePlaylist("gameMusic");
		}
		else if (playlistController.PlaylistState == PlaylistController.PlaylistStates.Stopped)
		{
			MasterAudio.StartPlaylist("gameMusic");
		}

		GUIManager.ifRefreshGUI = true;		
	}

	public void Pause()
	{
		setState(States.Pause);
	}

	public void GameOver()
	{
		setState(States.GameOver);
	}

	public void chooseLevel()
	{
		GameService.newHighScore = false;
		menu = StateManager.Menus.Level;
		GUIManager.ifRefreshGUI = true;
	}

	public void chooseBird()
	{
		menu = StateManager.Menus.Bird;
		levelConfig.refreshAvailableBirds();
		GUIManager.ifRefreshGUI = true;
	}

	public void setLevel(int pLevel)
	{
		levelLoaded = false;

		PlayerPrefs.SetInt("level", pLevel);

		level = pLevel;
		GameService.SetCurrentLeaderBoard("LB_" + levelName);
		StaticVariables.instance.gameAdv.fetchInterstitialAd(GameAdv.postGameTag);

		// A different scene loads behind the wait screen. The current scene is reloaded directly
		// and marked loaded at once.
		if (levelName != Application.loadedLevelName)
		{
			StartCoroutine(LoadLevel(levelName));
		}
		else
		{
			Application.LoadLevel(levelName);
			levelLoaded = true;
		}
	}

	IEnumerator LoadLevel(string levelName)
	{
		StaticVariables.instance.waitScreen.ShowCanvas("Flying through time and space...");

		Application.LoadLevel(levelName);

		// Polls each fixed step until Unity reports the load finished.
		while (Application.isLoadingLevel)
		{
			yield return new WaitForFixedUpdate();
		}

		GUIManager.ifRefreshGUI = true;

		// One more fixed step lets the GUI refresh before the wait screen is hidden.
		yield return new WaitForFixedUpdate();

		StaticVariables.instance.waitScreen.HideCanvas();
		levelLoaded = true;

		yield return null;
	}

	private void AllowSceneToLoad()
	{
		// Unity holds an async load at 0.9 progress while scene activation is off. Setting
		// allowSceneActivation releases it, and Wait then handles the end of the load.
		if (async.progress >= 0.9f)
		{
			async.allowSceneActivation = true;
			StartCoroutine(Wait());
		}
	}

	IEnumerator Wait(bool destroyAfter = false)
	{
		// After the load completes, memory is collected and the GUI refreshed, then the wait
		// screen is hidden once the frame has ended.
		while (!async.isDone)
		{
			yield return new WaitForFixedUpdate();
		}        
		System.GC.Collect();
		GUIManager.ifRefreshGUI = true;
		yield return new WaitForEndOfFrame();
		if (StaticVariables.instance.waitScreen)
		{
			StaticVariables.instance.waitScreen.HideCanvas();
		}
		

		yield return null;
	}

	static void SaveAchievements()
	{
		StaticVariables.instance.achievements.saveOnBlindMesser();
		StaticVariables.instance.achievements.saveNeverGiveUp();
		StaticVariables.instance.achievements.saveLiberator();
	}

	public static void setState(States pState)
	{
		// Only a game ended from Play opens the result popup. Ending from Pause saves the same
		// data without it.
		if (state == States.Play && pState == States.GameOver)
		{
			menu = Menus.Popup;
			GameService.pushHighScore();
			PlayerPrefs.SetInt("firstRun", 1);
			SaveAchievements();
		}

		if (state == States.Pause && pState == States.GameOver)
		{
			GameService.pushHighScore();
			PlayerPrefs.SetInt("firstRun", 1);
			SaveAchievements();
		}

		// Assigned after the checks above, because they compare against the previous state.
		state = pState;

		if (pState == States.GameOver)
		{
			gameShouldReset = true;

			StaticVariables.instance.Warning.HideAlert();
			StaticVariables.instance.canvasAcceptBirds.CloseCanvas();
			StaticVariables.instance.birdControl.ResetHitsOnAliens();
			StaticVariables.instance.canvasPaper.enabled = true;
			// Zeroing this starts the slow-down in Update.
			endMotionTmp = 0;
			StaticVariables.instance.stateManager.setBird(MaintainBirdSlots.mainBirdID);
			GameService.SetCurrentLeaderBoard("LB_" + levelName);
		}
		else if (pState == States.Pause)
		{
			StaticVariables.instance.canvasPaper.enabled = true;
			// Pause stops game motion through speedOfTime only. Time.timeScale is left as it is,
			// and Play sets it back to 1.
			StaticVariables.speedOfTime = 0.0f;
		}
		else if (pState == States.Play)
		{
			StaticVariables.instance.canvasPaper.enabled = false;
			Time.timeScale = 1.0f;
			StaticVariables.speedOfTime = 1f;
			MasterAudio.PausePlaylist("gameMusic");
		}

		GUIManager.ifRefreshGUI = true;
	}

	public void setBird(int pBird)
	{
		bird = pBird;
		PlayerPrefs.SetInt("bird", bird);
		// pBird indexes levelConfig.birds, so it must be a valid slot. The choice is also saved to
		// PlayerPrefs for the next Start.
		BirdControl.birdName = levelConfig.birds[bird].name;
		BirdControl birdControl = StaticVariables.instance.birdControl;
		if (birdControl != null)
		{
			birdControl.setAnim();
		}
	}

	/// <summary>
	/// Throws a UnityException carrying the message when the condition is false.
	/// </summary>
	static void Assert(bool condition, string message)
	{
		if (!condition)
		{
			throw new UnityException(message);
		}
	}

	public void PrevLevel()
	{
		StaticVariables.HighScoreFromPreviousLevel = GameService.highScoreCurrentLevel;
		// Wraps backwards, so level 0 becomes levelCount - 1, which is 3.
		setLevel(((level - 1) < 0) ? (levelCount - 1) : (level - 1));
	}
	
	public void NextLevel()
	{
		StaticVariables.HighScoreFromPreviousLevel = GameService.highScoreCurrentLevel;
		// Wraps forwards: from 3, (3 + 1) % 4 is 0, so the next level is 0; from 1 it is 2. The
		// current high score is stored first so it stays available after the switch.
		setLevel((((level + 1) % levelCount) == 0) ? 0 : (level + 1));
	}

	public void InvokeGameCenter()
	{
	}
}
