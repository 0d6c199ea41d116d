/*
 * Shows the rounded frame rate while playing with time running; a smoothed delta of 0.0167 s gives
 * 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetFPS : MonoBehaviour {

	public Text text;

	// Update is called once per frame
	void Update () {

		if( StaticVariables.speedOfTime != 0 && StateManager.state == StateManager.States.Play ) {
			text.text = Mathf.Round(1 / Time.smoothDeltaTime).ToString();
		}
		else {
			text.text = string.Empty;
		}
	}
}
