/*
 * Drives the score label and survives scene loads. Start caches each splash object's
 * RefreshHighScoreSplash component and refreshes it. Update then sets the text and colour every
 * frame from StateManager and GameService static state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public GameService GC;

	public GameObject[] HighScoreSplash;
	private RefreshHighScoreSplash[] highScoreSplashScript;
	/// <summary>
	/// Set once the splashes are refreshed on the main menu. It is cleared during play and on the
	/// level menu, so the next main-menu visit refreshes them once more.
	/// </summary>
	private bool     highScoreWasRefreshed;
	public NewHighScore newHighScore;
	public Text text;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		highScoreSplashScript = new RefreshHighScoreSplash[ HighScoreSplash.Length ];
	}

	void Start() {
		
		if( HighScoreSplash.Length > 0 ) {
			int i = 0;
			foreach( GameObject goSplash in HighScoreSplash ) {
				highScoreSplashScript[i] = (RefreshHighScoreSplash) goSplash.GetComponent( typeof(RefreshHighScoreSplash) );
				highScoreSplashScript[i].Refresh();
				i++;
			}	
		}
	}

		// Update is called once per frame
	void Update () {

		if( StateManager.state == StateManager.States.Play ||  StateManager.state == StateManager.States.Pause ) {
			// Beating the level's high score tints the label yellow and raises the shared
			// newHighScore flag; nothing here lowers it.
			if ( GameService.scoreCurrent > GameService.highScoreCurrentLevel ) {
				GameService.newHighScore = true;
				text.color = new Color(1, 0.91f, 0.38f );
			}
			else {
				text.color = Color.white;
			}
			text.text = "" + GameService.scoreCurrent; 
			highScoreWasRefreshed = false;
		}
		else if( StateManager.state == StateManager.States.GameOver ) {
			switch( StateManager.menu )	{
				case StateManager.Menus.Main:
					text.color = Color.white;
					text.text = "Total: " + GameService.highScoreTotal;
					if( highScoreSplashScript.Length > 0 && highScoreWasRefreshed == false ) {
						foreach( RefreshHighScoreSplash scr in highScoreSplashScript )
	              			scr.Refresh();
	              		highScoreWasRefreshed = true;
	            	}
					break;
				case StateManager.Menus.Level:
					text.color = Color.white;
					text.text = "High Score: " + GameService.highScoreCurrentLevel;
					highScoreWasRefreshed = false;
					break;
				case StateManager.Menus.Bird:
					text.color = Color.white;
					text.text = "Total: " + GameService.highScoreTotal;
					break;
				// Any other menu blanks the label; outside Play, Pause and GameOver the text is
				// left as it was.
				default:
					text.text = string.Empty;
					break;
			}
		}
	}

	public string getText() { return text.text; }
}
