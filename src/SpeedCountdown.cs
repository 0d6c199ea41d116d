using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flame and countdown text of a sped-up character; hidden when the character is parked.
/// </summary>
public class SpeedCountdown : MonoBehaviour
{
	public GameObject flame;
	public Text text;

	public void HideFlame()
	{
		flame.SetActive(false);
	}

	public void HideText()
	{
		text.enabled = false;
	}
}
