/*
 * Shows a face sprite for an emotion and can switch back to Normal after a set time. That time is
 * counted in time scaled by speedOfTime, and -1 means no timeout.
 */
using UnityEngine;

public class FaceEmotion : MonoBehaviour {

	public Sprite normal, happy, sad, afraid, angry;
	public enum Emotion
	{
		Normal,
		Happy,
		Sad,
		Afraid,
		Angry
	};
	public Emotion emotion;

	private SpriteRenderer ren;
	float currEmotTime;

	void Awake () {
		// -1 marks that no timeout is running.
		currEmotTime = -1f;
		emotion = Emotion.Normal;
		ren = transform.GetComponent<SpriteRenderer>();
		ren.sprite = normal;
	}
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(currEmotTime != -1f)
		{
			// For example, a time of 2 at speedOfTime 0.5 lasts 4 real seconds.
			currEmotTime -= Time.deltaTime * StaticVariables.speedOfTime;
			if(currEmotTime < 0f)
				changeEmotion(Emotion.Normal);
		}
	}

	public void changeEmotion(Emotion em)
	{
		// Without a time, the emotion stays until it is changed again.
		changeEmotion(em, -1f);
	}

	public void changeEmotion(Emotion em, float time)
	{
		emotion = em;
		currEmotTime = time;

		if(ren != null)
		{
			if(emotion == Emotion.Normal)
				ren.sprite = normal;
			else if(emotion == Emotion.Happy)
				ren.sprite = happy;
			else if(emotion == Emotion.Sad)
				ren.sprite = sad;
			else if(emotion == Emotion.Afraid)
				ren.sprite = afraid;
			else if(emotion == Emotion.Angry)
				ren.sprite = angry;
		}
	}
}
