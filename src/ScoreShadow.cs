using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the main score text every frame so the shadow never lags a frame behind.
/// </summary>
public class ScoreShadow : MonoBehaviour {

	public Score score;
	public Text mainScore;
	public Text _text;

	// Update is called once per frame
	void Update() {

		if( _text == null ) {
			_text = GetComponent<Text>();
		}
		
		_text.text = mainScore.text;
	}
}
