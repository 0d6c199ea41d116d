/*
 * Scrolls an object left each frame and handles it once it passes x = -tileWidth. A standalone
 * object jumps right by tileSwap tiles. A spawner-managed object hands itself back to its
 * RandomSpriteSpawner and stops checking until MoveToBeggining re-arms it.
 */
using UnityEngine;

/// <summary>
/// Parallax scroller, able to cooperate with a random spawning container.
/// </summary>

public class ParallaxScroller : MonoBehaviour
{
	public bool useSpawner;
	private RandomSpriteSpawner parentSpawner;

	public float speed;
	public int tileSwap;
	public float tileWidth;
		

	bool checkIfOutOfScreen = true;

	BirdControl birdControl;




	public void InitByParentSpawner(RandomSpriteSpawner _parent)
	{
		parentSpawner = _parent;
		checkIfOutOfScreen = true;
	}

	// Use this for initialization
	void Awake ()
	{
		// With no bird controller, speed is tripled and Update falls back to a constant
		// local-space translation.
		birdControl = StaticVariables.instance.birdControl;
		if (birdControl == null) {
			speed *= 3;
			Debug.Log ("level fired directly (not from GUI)");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (birdControl != null) {
			// Wind and the bird's extra X velocity set the drift. For example, speed 2,
			// speedOfTime 1, dt 0.02, windSpeed 0 and addVelX 1 give 0.02·2·0.24 = 0.0096 units
			// left per frame.
			transform.position += new Vector3 (- Time.deltaTime * StaticVariables.speedOfTime * speed * (-0.5f * birdControl.windSpeed + (0.24f * birdControl.addVelX)), 0, 0);

		} else {
			transform.Translate (- Time.deltaTime * StaticVariables.speedOfTime * speed, 0, 0);
		}

		if (!checkIfOutOfScreen)
			return;


		if (transform.position.x < - tileWidth)
		{
			if (!useSpawner)
			{
				MoveToBeggining(0);
			}
			else
			{
				parentSpawner.ChildOutOfScreen(gameObject);
				// Turning the check off stops the object from reporting itself to the spawner
				// again on every later frame.
				checkIfOutOfScreen = false;
			}
		}
	}
	
	public void MoveToBeggining(float xOffset = 0)
	{
		if (!useSpawner)
			transform.Translate(tileSwap * tileWidth, 0, 0);
		else
		{
			// Y and Z are kept from the object itself, not from spawnPosition.
			transform.position = new Vector3(parentSpawner.spawnPosition.x + xOffset, 
			                 								    transform.position.y, 
			                 								    transform.position.z);
			checkIfOutOfScreen = true;
		}
	}

	
}
