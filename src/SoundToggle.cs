/*
 * Loads, shows and toggles either the effects or the music volume of MasterAudio, chosen by type,
 * and stores it in PlayerPrefs under SoundVolume or MusicVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOff;
	public Image img;
	public string type; // sound or music

	// Use this for initialization
	void Start () {
		// Only an exact zero shows the off sprite; any other stored level keeps the image's
		// assigned sprite, and a missing key counts as 1.
		if( type == "Sound") {
			MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SoundVolume", 1f);
			if( MasterAudio.MasterVolumeLevel == 0 ) {
				img.sprite = soundOff;
			}
		}
		else if( type == "Music")
		{
			MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
			if(MasterAudio.PlaylistMasterVolume == 0) {
				img.sprite = soundOff;
			}
		}
		else {
			throw new UnityException("Set type parameter to Music or Sound - other types are not handled");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void toggleSoundFX() {

		// Any nonzero level, such as 0.5, switches to 0, and 0 switches back to full volume 1.
		MasterAudio.MasterVolumeLevel = ( MasterAudio.MasterVolumeLevel == 0 ) ? 1f : 0f;
		PlayerPrefs.SetFloat( "SoundVolume",  MasterAudio.MasterVolumeLevel );
		img.sprite = ( MasterAudio.MasterVolumeLevel == 0 ) ? soundOff : soundOn;

	}

	public void toggleMusic() {

		MasterAudio.PlaylistMasterVolume = ( MasterAudio.PlaylistMasterVolume == 0 ) ? 1f : 0f;
		PlayerPrefs.SetFloat( "MusicVolume", MasterAudio.PlaylistMasterVolume  );
		img.sprite = ( MasterAudio.PlaylistMasterVolume == 0 ) ?  soundOff : soundOn;
	}
}
