using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar on the game-over panel: the picture of the next unlock and how far the score has come
/// towards it.
/// </summary>
public class ProgresBar : MonoBehaviour
{
	public Image image;
	public Image fill;

	public void SetImage(Sprite sprite)
	{
		image.sprite = sprite;
	}

	/// <summary>
	/// Fills to current / target.
	/// </summary>
	public void SetProgress(float current, float target)
	{
		fill.fillAmount = current / target;
		gameObject.SetActive(true);
	}

	public void HideBar()
	{
		gameObject.SetActive(false);
	}
}
