/*
 * Spawns characters at timed intervals. Update starts or stops the Spawn coroutine as time freezes
 * or resumes. Each pass waits a random, shrinking delay and picks a character with getNewIdx. It
 * then places the character through InstantiateCharacter, which prefers an idle object from the
 * pool built at Start.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	public bool reuseObjects;
	[SerializeField]
	private CharacterControl[] reusableObjects;
	[SerializeField]	
	private int maxCharacterCount = 10;

	public int nSpawn;
	/// <summary>
	/// Read in blocks of seqLen entries; each entry says whether that spawn within the block should
	/// be a friend.
	/// </summary>
	public bool[] friendMatrix;
	private int nSeq = -1;
	public int seqLen = 4;

	public GameObject character;
	public LevelConfig levelConfig;
	public float minTimeSpawn;
	public float maxTimeSpawn;
	public float timeModifier;
	public float addSpawnTimeModifier;

	public float speedMin;
	public float speedMax;
	public float speedModifier;
	public float addSpawnSpeedModifier;

	public float[] yRowsPos;
	private float bottomFactor;

	private Coroutine spawnCoroutine;
	private bool coroutineRunning;
	private int prevCharIdx;
	private Character[] characters;
	// Use this for initialization
	void Start () {

		prevCharIdx = 0;
		levelConfig = StaticVariables.instance.levelConfig;
		if( reuseObjects ) {
			PopulateReusableObject();
		}
		spawnCoroutine = StartCoroutine("Spawn");

	}

	private void PopulateReusableObject() {

		reusableObjects = new CharacterControl[ maxCharacterCount ]; 
		
		for( int i = 0;  i < maxCharacterCount; i++ ) {
			GameObject _character = Instantiate( character, new Vector3( -20, 0, 0 ), Quaternion.identity ) as GameObject;
			reusableObjects[ i ] = _character.GetComponent<CharacterControl>();
			reusableObjects[ i ].SetAsReusable();
			reusableObjects[ i ].SetAsIdle(0f);

		}
	}
	
	// Update is called once per frame
	void Update () {

		// Frozen time stops the coroutine. When time resumes a new one starts with a fresh wait,
		// since Spawn loops only while coroutineRunning is true.
		if ( StaticVariables.speedOfTime == 0 ) {
			  if( spawnCoroutine != null && coroutineRunning ) {
			  	  StopCoroutine( spawnCoroutine );
			  	  coroutineRunning = false;
			  }
		}
		else {
			 if( coroutineRunning == false ) {
			 		coroutineRunning = true;
			 		spawnCoroutine = StartCoroutine(Spawn());
			 }
		}
	}

	public int getNewIdx( Character[] ch ) {

		// A new block is drawn every seqLen spawns; with 12 entries and seqLen 4 the blocks are 0
		// to 2, and nSpawn 6 reads entry nSeq * 4 + 2.
		if(nSpawn % seqLen == 0 ) {
			nSeq = Random.Range( 0, friendMatrix.GetLength(0)/ seqLen );
		}
		bool isFriend = friendMatrix[ nSeq * seqLen + nSpawn % seqLen ];

		int idx = Random.Range( 0, 4);

		// Up to 8 random draws look for a matching friend flag. After a character in row 0 any row
		// fits, otherwise only row 0 does. If none fits, the last draw is returned.
		for( int i = 0; i < 8; i++ ) {
			idx = Random.Range( 0,  levelConfig.availableNumber );
			if( ch[idx].isFriend == isFriend ) {
				if( ch[prevCharIdx].row == 0 ||  ( ch[prevCharIdx].row > 0 && ch[idx].row == 0)) {
					return idx;				
				}
			}
		}
		return idx;

	}


	IEnumerator Spawn() {

		while( coroutineRunning ) {

			// Below 0.9 the loop only idles in one-second steps. The check repeats after the wait
			// so no spawn lands once time has slowed.
			if( StaticVariables.speedOfTime < 0.9f ) {
				yield return new WaitForSeconds(1);
			}
			else {
				float waitTime = Random.Range( minTimeSpawn, maxTimeSpawn );
				waitTime *= timeModifier;
				yield return new WaitForSeconds( waitTime );
				if( StaticVariables.speedOfTime < 0.9f ) {
						continue;
				}
				if( characters == null ) {
					characters = (Character[]) levelConfig.levels[ StateManager.levelName ];
				}
				int charIdx = getNewIdx(characters);
				prevCharIdx = charIdx;

				if(characters[charIdx].available == Character.Availiables.CLOSED ) {
					throw new UnityException("Character not available: " + characters[charIdx].name + " idx " + charIdx);
				}
				// x is -aspect * orthographicSize, half the camera's view width left of the world
				// origin; y comes from the character's row.
				var spawnPos = new Vector3(-Camera.main.aspect * Camera.main.orthographicSize, yRowsPos[ characters[charIdx].row], transform.position.z );
				var charCont = InstantiateCharacter( character, spawnPos, Quaternion.Euler(0, 0, 0) ) as CharacterControl;
				charCont.setSpeed( characters[charIdx].speed * speedModifier );
				charCont.setupCharacter( characters[charIdx] );
				nSpawn++;
				speedModifier += addSpawnSpeedModifier;
				timeModifier += addSpawnTimeModifier;
			}
		}
	}


	private CharacterControl InstantiateCharacter( Object _object, Vector3 initPos, Quaternion initRot ) {
	
		if( reuseObjects ) {
			CharacterControl character = GetIdleCharacter();

			// With every pooled object busy, a fresh instance is created instead.
			if( character != null ) {
				character.SetInstantiateValues(initPos, initRot);
				return character;
			}
		}
		GameObject instance = Instantiate( _object, initPos, initRot ) as GameObject;
		return instance.GetComponent<CharacterControl>();
	}

	private CharacterControl GetIdleCharacter() {

		for( int i = 0; i < reusableObjects.Length; i++ ) {
			 var char_ = reusableObjects[i];
			 if( char_.isIdle() ) {
			 	return char_;
			 }
		}
		return null;
	}
	private void calculateBottomLineFactor() {

		int firstBirdNo = 5;
		if( nSpawn < firstBirdNo ) {
			bottomFactor = 1;
		}
		else {
			// Falls from 1 at spawn 5 by 0.01 per spawn, e.g. 0.8 at spawn 25, reaching the 0.5
			// floor at spawn 55.
			bottomFactor = Mathf.Max(0.5f, (1.0f - (nSpawn - firstBirdNo)/100.0f) );
		}
	}

}
