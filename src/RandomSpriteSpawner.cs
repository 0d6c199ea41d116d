/*
 * Each frame it spawns one sprite object at spawnPosition, and only while fewer than
 * maximumNumberOfSprites are out and the previous one has moved at least minDistanceBetweenSprites
 * away. Scrollers that leave the screen return through ChildOutOfScreen into a pool. New spawns
 * reuse a random pooled object before instantiating spriteContainer, and each gets a random sprite
 * that differs from the one picked before.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawn random sprites defined in list.
/// Spawn objects to different positions.
/// Spawn object that will be destroyed when finishes offscreen.
/// Objects will be recycled after moving offscreen.
/// </summary>
public class RandomSpriteSpawner : MonoBehaviour {

	/// <summary>
	/// Counts objects currently scrolling, not the total ever created: it rises on each spawn and
	/// falls when a child reports itself off-screen.
	/// </summary>
	public int spawnedCount;
	
	private List<GameObject> availableSprites = new List<GameObject>();

	public int maximumNumberOfSprites = 6;
	/// <summary>
	/// Starts at -1 so that the first draw can pick any index.
	/// </summary>
	private int previouslyRandomizedSpriteIndex = -1;

	public float minDistanceBetweenSprites = 10.0f;
	public float maxDistanceBetweenSprites = 10.0f;


	public Sprite[] spriteList;
	public GameObject spriteContainer;

	GameObject lastSpawned;
	public Vector3 spawnPosition;

	void Start () 
	{
	}

	void Update () 
	{
		SpawnSprite ();
	}

	//			child out of screen section

	public void ChildOutOfScreen(GameObject _child)
	{
		availableSprites.Add(_child);
		spawnedCount--;
	}

	//			spawning section

	void SpawnSprite ()
	{
		if (spawnedCount == maximumNumberOfSprites)
			return;

		if (IsNextSpriteOverlapingPrevious ())
			return;

		GameObject _instantiate = null;

		// Pooled objects are reused first, and a new container is created only when the pool is
		// empty.
		if (availableSprites.Count == 0) //workaround for no available sprites
			_instantiate = InstantiateNewSpriteContainer();
		else
			_instantiate = InstantiateOldSpriteContainer ();
		
		if (_instantiate != null) 
		{
			spawnedCount ++;
			lastSpawned = _instantiate;
		}
	}

	Sprite RandomizeSprite()
	{
		int _random = RandomizeListIndex(spriteList.Length);

		if (_random == -1)
			throw new UnityException ("No sprites added to table.");

		if (spriteList.Length > 1) 
		{
			// With more than one sprite, it redraws until the index differs from the last one. For
			// example, with 3 sprites and previous index 1, a draw of 1 is repeated until it gives
			// 0 or 2.
			while (previouslyRandomizedSpriteIndex == _random)
			    _random = RandomizeListIndex(spriteList.Length);
		}

		previouslyRandomizedSpriteIndex = _random;

		return spriteList[_random];
	}

	GameObject InstantiateNewSpriteContainer ()
	{
		GameObject _instantiate = Instantiate (spriteContainer) as GameObject;

		// New containers take spawnPosition's Y and Z plus a random X offset, while recycled ones
		// keep their own Y and Z.
		_instantiate.transform.position = spawnPosition + RandomizeXposition ();

		_instantiate.GetComponent<SpriteRenderer> ().sprite = RandomizeSprite ();

		_instantiate.GetComponent<ParallaxScroller> ().InitByParentSpawner (this);

		return _instantiate;

	}

	GameObject InstantiateOldSpriteContainer ()
	{
		int _randomIndex = RandomizeListIndex (availableSprites.Count);

		GameObject _instantiate = availableSprites [_randomIndex];
		
		_instantiate.GetComponent<ParallaxScroller> ().MoveToBeggining (RandomizeXposition ().x);

		_instantiate.GetComponent<SpriteRenderer> ().sprite = RandomizeSprite ();
		
		// The object is removed from the pool only after it has been repositioned and given its
		// new sprite.
		availableSprites.RemoveAt (_randomIndex);

		return _instantiate;
	}

	int RandomizeListIndex (int maxValue)
	{
		// The integer Range excludes maxValue, so the result is a valid index below maxValue.
		return  Random.Range (0, maxValue);
	}

	Vector3 RandomizeXposition ()
	{
		return new Vector3 (Random.Range(minDistanceBetweenSprites
		                                 ,maxDistanceBetweenSprites), 0, 0);
	}


	bool IsNextSpriteOverlapingPrevious()
	{
		if (spawnedCount == 0)
			return false;
		
		// While the last spawn is still right of the spawn point, nothing new is spawned.
		if (lastSpawned.transform.position.x > spawnPosition.x)
			return true;
		
		Vector3 _pos = lastSpawned.transform.position;
		
		// This is the full 3D distance. For example, with minDistance 10 and the last sprite 4
		// units left on the same Y and Z, the distance is 4 and the spawn waits.
		float distance = Vector3.Distance (_pos, spawnPosition);
		
		if (distance < minDistanceBetweenSprites)
			return true;
		
		return false;
	}


	void OnDrawGizmos ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (spawnPosition, 0.5f);
	}



}
