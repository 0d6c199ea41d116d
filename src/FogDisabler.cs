/*
 * Turns every fog object on only when the current quality level is named "Max", and off for every
 * other level. It runs at Start and can be called again after the quality changes.
 */
using UnityEngine;

public class FogDisabler : MonoBehaviour {

	public GameObject[] fog;

	// Use this for initialization
	void Start () {
		SwitchFog();
	}

	string GetQualityName()
	{
		return QualitySettings.names[QualitySettings.GetQualityLevel()];
	}

	public void SwitchFog()
	{
		if(fog != null)
		{
			if(GetQualityName() != "Max")
				foreach(var fogParent in fog)
				{
					fogParent.SetActive(false);
				}
			else
			{
				foreach(var fogParent in fog)
				{
					fogParent.SetActive(true);
				}
			}
		}
	}
}
