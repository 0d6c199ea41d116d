using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Covers the screen with a message while a level loads.
/// </summary>
public class WaitScreen : MonoBehaviour
{
	public Canvas canvas;
	public Text text;

	public void ShowCanvas(string message)
	{
		text.text = message;
		canvas.enabled = true;
	}

	public void HideCanvas()
	{
		canvas.enabled = false;
	}
}
