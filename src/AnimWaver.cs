using UnityEngine;

/// <summary>
/// Waves the character's sprite up and down around where it started. CharacterControl sets speed
/// per kind and row; 0 brings the sprite back and keeps it still.
/// </summary>
public class AnimWaver : MonoBehaviour
{
	/// <summary>
	/// The sprite's top vertical speed in units a second, e.g. 0.3 with amplitude 0.1 waves about
	/// once in two seconds.
	/// </summary>
	public float speed;
	public float amplitude = 0.1f;

	float travel = 0f;
	float offset = 0f;

	/// <summary>
	/// A pooled character comes back at a new place, so the wave starts again from there.
	/// </summary>
	void OnEnable()
	{
		travel = 0f;
		offset = 0f;
	}

	void Update()
	{
		// Runs in game time, so the waving stops while the game is paused or over.
		travel = (speed == 0f) ? 0f : travel + speed * Time.deltaTime * StaticVariables.speedOfTime;
		float newOffset = amplitude * Mathf.Sin(travel / amplitude);
		// Moves by the change only, so the parent's or the body's own motion is kept.
		transform.localPosition += new Vector3(0f, newOffset - offset, 0f);
		offset = newOffset;
	}
}
