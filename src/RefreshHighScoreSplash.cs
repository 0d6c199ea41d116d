/*
 * Shows the current level's best score from GameService in a text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshHighScoreSplash : MonoBehaviour
{
	public Text text;

	public void Refresh()
	{
		text.text = GameService.highScoreCurrentLevel.ToString();
	}
}
