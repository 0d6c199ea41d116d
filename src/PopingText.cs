using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text that pops up where a character was hit, rises and fades out, then hides.
/// </summary>
public class PopingText : MonoBehaviour
{
	public Text text;
	public float riseSpeed = 1f;
	public float showTime = 1f;

	Color defaultColor;
	float timeLeft = 0f;

	void Awake()
	{
		defaultColor = text.color;
		text.enabled = false;
	}

	public void PopText(string message, Vector3 position)
	{
		PopText(message, position, defaultColor);
	}

	public void PopText(string message, Vector3 position, Color color)
	{
		transform.position = position;
		text.text = message;
		text.color = color;
		text.enabled = true;
		timeLeft = showTime;
	}

	void Update()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
		{
			text.enabled = false;
			return;
		}
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;
		// Alpha falls from full to zero over showTime.
		text.color = new Color(text.color.r, text.color.g, text.color.b, timeLeft / showTime);
	}
}
