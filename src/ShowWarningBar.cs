/*
 * Fades a warning image in and out for characters. The first character to call ShowAlert owns the
 * bar, and later calls are ignored while it is visible. Only the owner, or the parameterless
 * HideAlert, fades it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowWarningBar : MonoBehaviour {

	public Image _image;
	private CharacterControl charCont;
	private bool alreadyVisible;

	void Start (){

		_image.CrossFadeAlpha(0.0f, 0.1f, true);
	}

	public void ShowAlert( CharacterControl _char ) {

		if( alreadyVisible ) { return; }
		charCont = _char;
		_image.CrossFadeAlpha(0.4f, 0.5f, true);
		alreadyVisible = true;
	}

	public void HideAlert( CharacterControl _char ) {

		if( _char == charCont ) {
			_image.CrossFadeAlpha(0.0f, 0.4f, true);
			alreadyVisible = false;
		}
	}

	public void HideAlert() {
		_image.CrossFadeAlpha(0.0f, 0.1f, true);
		alreadyVisible = false;
	}
}
