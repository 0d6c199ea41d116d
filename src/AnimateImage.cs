/*
 * Shows a UI image in one of two ways. It can play a frame-by-frame sprite animation, or show one
 * random sprite that may drift downward. When done it destroys its object or hides the image.
 * Start runs Init unless useStart is off, in which case StartAnimation must be called; that stops
 * running coroutines first, so a restart begins at frame 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class AnimateImage : MonoBehaviour
{

	public Sprite[] _animation;

	int clip;

	public bool loop;

	public bool randomizeSprites;

	public Image _image;
	public RectTransform _rect;
	public float speed = 2f;
	public bool useAnimation = true;
	public bool moveDown = true;
	public bool destroyAfter = true;

	[SerializeField]
	bool waitAfterLoop;

	[SerializeField]
	float secondsToWait = 5;
	public bool useStart = true;

	void Start()
	{
		if(!useStart)
			return;

		Init();
	}

	void Init()
	{
		clip = 0;

		if(_image == null)
		{
			_image = GetComponent<Image>();
		}
		if(_rect == null)
		{
			_rect = GetComponent<RectTransform>();
		}

		_image.enabled = true;

		if(useAnimation)
			StartCoroutine(Animate());
		else
			{
				_image.sprite = _animation[Random.Range(0,_animation.Length)];
				StartCoroutine(WaitToDestroy());
			}
	}

	IEnumerator Animate ()
	{
		while (clip < _animation.Length)
		{
			if (_animation != null)
				_image.sprite = _animation [clip++];

			// Each frame shows for 1/speed seconds; for example, speed 2 gives 0.5 s per sprite.
			yield return new WaitForSeconds(1f/speed);

			if (loop && (clip >= _animation.Length))
			{
				clip = 0;

				if(waitAfterLoop)
					yield return new WaitForSeconds(secondsToWait);

			}
		}

		DestroyFromScene();
	}

	public void StartAnimation ()
	{
		StopAnimation();
		Init();
	}

	public void StopAnimation ()
	{
		StopAllCoroutines();
	}

	IEnumerator MoveDown ()
	{
		int iter = 0;
		while (iter < 1000)
		{
			// Moves 0.2 units down every frame, for at most 1000 frames.
			_rect.transform.position -= new Vector3(0,0.2f,0);

			yield return null;
			iter++;
		}
		yield return null;
	}

	IEnumerator WaitToDestroy ()
	{
		if(moveDown)
			StartCoroutine(MoveDown ());
		// The static variant is removed 3 seconds after it appears, whether or not MoveDown is
		// still running.
		yield return new WaitForSeconds (3f);

		DestroyFromScene();
	}

	void DestroyFromScene ()
	{
	    if (destroyAfter)
			Destroy (this.gameObject);
		else if (!loop)
		{
		    _image.enabled = false;
		}
	}

	public void PlaySound () 
	{
		MasterAudio.PlaySound("HitNothing");
		
	}


}
