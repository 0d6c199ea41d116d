/*
 * Shows the total high score in parentheses only on the game-over Bird menu; other game-over menus
 * make the text fully transparent, and other states leave it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTotal : MonoBehaviour {

	public GameService GC;
	public Text text;

	void Start () {}


		// Update is called once per frame
	void Update () {

		if( StateManager.state == StateManager.States.GameOver &&
			StateManager.menu == StateManager.Menus.Bird ) {
			text.color = Color.white;
			text.text = "(" + GameService.highScoreTotal + ")";
		}
		else if( StateManager.state == StateManager.States.GameOver ) {
			text.color = new Color( 0, 0, 0, 0 );
		}
		
	}
}
