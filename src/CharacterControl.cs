/*
 * Moves one friend or enemy character and handles how it is hurt, dies and leaves the screen.
 * setupCharacter sets its speed, row-specific collider and scale, layer and spawn sound. Update
 * then sets the rigidbody velocity each frame from orgVelocity, scaled by
 * StaticVariables.speedOfTime and slowed by the bird's speed percent. Hurt lowers HP: an enemy
 * below 2 HP spins and flies off, and a hurt friend can cost a life. Leaving past the right edge
 * costs a life for an enemy or counts as a rescue for a friend. Removal goes through the private
 * Destroy, which either destroys the object or, when it is marked reusable, parks it idle so
 * setupCharacter can bring it back.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class CharacterControl : MonoBehaviour {

	/// <summary>
	/// An HP of 2 or more means the character is not dying. WaitAndDestroy resets HP to 2, so one
	/// hit that lowers it sends the character below 2.
	/// </summary>
	public int HP;
	public string gameOverDescription = "";
	public bool isFriend;
	public int row;
	public AnimWaver animWaver;
	public Renderer ren;
	public Animator anim;
	/// <summary>
	/// Set in setSpeed to the velocity divided by Character.speedNormalizer. Update reapplies it
	/// every frame.
	/// </summary>
	float normalAnimSpeed;
	public CircleCollider2D circ2d;
	public BoxCollider2D box2d;
	/// <summary>
	/// The base velocity that Update works from each frame. Hurt overwrites it to slow a friend or
	/// to fling a dying character.
	/// </summary>
	Vector2 orgVelocity;
	float orgSpeed;
	/// <summary>
	/// dieCounter adds up scaled time to at most dieTime. dieTime also sets the delays used when
	/// the character is removed after death.
	/// </summary>
	float dieCounter = 0f, dieTime = 0.9f;
	/// <summary>
	/// speedUpOnCollision is a fraction added to the speed. timeSpeedUpCollision is how long that
	/// boost lasts, in scaled seconds.
	/// </summary>
	public float speedUpOnCollision, timeSpeedUpCollision;
	float timeTmpSpeedUp;
	float additionalSpeedOnCollision;
	ParticleSystem enemySurviveFX;
	/// <summary>
	/// Update takes off this fraction of the bird's speed percent. For example, with a percent of
	/// 0.5 and a value of 0.4, velocity is 1 - 0.2 = 0.8 of the base.
	/// </summary>
	public float slowPercentBirdFly;
	BirdControl birdControl;
	
	public Character character;
	
	public Rigidbody2D rg2d;
	public float velSpeedX;
	/// <summary>
	/// Decides whether the private Destroy really destroys the object or parks it for reuse.
	/// </summary>
	bool reusable = false;
	bool idle = false;
	/// <summary>
	/// Cleared on the first exit past the right edge, so exit handling runs only once per spawn.
	/// </summary>
	bool isVisible = true;

	[SerializeField]
	private PopingText popingTextPrefab;
	private PopingText popingText;

	[SerializeField]
	private SpeedCountdown speedCountdown;

	private bool speeding = false;

	void Start()
	{
		birdControl = StaticVariables.instance.birdControl;
		enemySurviveFX = StaticVariables.instance.enemySurviveFX;
		
		// Each character gets its own popup instance, which the private Destroy uses. Start must
		// therefore run before any kill.
		popingText = Instantiate(popingTextPrefab) as PopingText;
	}

	void Update()
	{
		if(isIdle()) return;
		// aspect * orthographicSize is half the visible width, plus a 3-unit margin. For example,
		// aspect 1.5 and size 5 give x > 10.5.
		if(transform.position.x > Camera.main.aspect * Camera.main.orthographicSize + 3f)
		{
			OnBecameInvisibleCustom();
		}
		Vector2 tmpVelocity = orgVelocity;

		// The boost timer counts down in scaled time and never goes below zero.
		timeTmpSpeedUp = Mathf.Max(0f, timeTmpSpeedUp - Time.deltaTime * StaticVariables.speedOfTime);
		if(timeTmpSpeedUp > 0f)
		{
			speeding = true;
			// For example, an additional speed of 0.5 makes the character move at 1.5 times
			// orgVelocity while the timer runs.
			tmpVelocity = orgVelocity * (1f + additionalSpeedOnCollision);
			anim.speed = orgSpeed * (1f + additionalSpeedOnCollision) * StaticVariables.speedOfTime;
		}
		if(isFriend && timeTmpSpeedUp <= 0f && speeding)
		{
			Debug.Log("speeding up");
			speeding = false;
		}
		// The bird slowdown is applied after the boost, then everything is scaled by speedOfTime.
		rg2d.velocity = (tmpVelocity - tmpVelocity * birdControl.getSpeedPercent() * slowPercentBirdFly) * StaticVariables.speedOfTime;

		if(HP < 2 && !isFriend)
		{
			// Dying enemies (HP below 2) spin. dieCounter caps at dieTime, so the per-frame turn
			// grows to at most 90 degrees times speedOfTime.
			dieCounter = Mathf.Min(dieTime, dieCounter + Time.deltaTime * StaticVariables.speedOfTime);
			transform.Rotate(0f,0f, dieCounter * StaticVariables.speedOfTime / dieTime * 90f);
		}

		if(!isFriend)
		{
			// Keeps the rightmost enemy position and its row on the shared birdControl. Only
			// larger x values overwrite it here.
			if(rg2d.position.x > birdControl.xMaxEnemyPos)
			{
				birdControl.rightEnemyRow = row;
				birdControl.xMaxEnemyPos = rg2d.position.x;
			}
		}

		if(anim)
		{
			// This runs after the boost branch, so its value is the one the animator keeps for the
			// frame. A parented character, such as one moved under DescriptionOfFailure, ignores
			// speedOfTime.
			if(transform.parent != null)
			{
				anim.speed = normalAnimSpeed;
			}
			else
				anim.speed = normalAnimSpeed * StaticVariables.speedOfTime;
		}

	}
	public bool isIdle()
	{
		return idle;
	}
	public void SetAsReusable()
	{
		reusable = true;
	}
	/// <summary>
	/// Stores the Character record, which DescriptionOfFailure later reads, then sets the character
	/// up from its fields.
	/// </summary>
	public void setupCharacter(Character pCharacter)
	{
		character = pCharacter;
		setupCharacter(pCharacter.name, pCharacter.isFriend, pCharacter.row, pCharacter.speed);
	}

	/// <summary>
	/// Sets both the base velocity and the animation speed from one horizontal speed, and clears
	/// any collision boost. For example, speed 3 with a normalizer of 2 plays the animation at 1.5.
	/// </summary>
	public void setSpeed(float speed)
	{
		// apply speed
		velSpeedX = speed;
		// speeds of animations and movement
		rg2d.velocity = new Vector2(velSpeedX, 0f);
		normalAnimSpeed = anim.speed = velSpeedX / Character.speedNormalizer;
		additionalSpeedOnCollision = 0f;
		orgSpeed = anim.speed;
		orgVelocity = rg2d.velocity;
	}

	public void setupCharacter(string _name, bool pIsFriend, int pRow, float speed)
	{
		// Parked characters are inactive after WaitAndDestroy, so the object has to be switched
		// back on before it is set up.
		if(!gameObject.activeInHierarchy)
			gameObject.SetActive(true);

		setSpeed(speed);
		gameOverDescription = _name;
		isFriend = pIsFriend;
		row = pRow;
		// The animator needs a state named after the character. Hurt later plays the same name
		// with "Dead" added.
		anim.CrossFade(gameOverDescription, 0f);
		
		// Friends are drawn above enemies.
		ren.sortingOrder = isFriend ? 8 : 7;
		if(isFriend && row == 0)
		{
			transform.localScale = new Vector3(1f,1f,1f);
			// The upward nudge is added to the current position on every setup, and its size
			// scales with speedOfTime.
			transform.localPosition += new Vector3(0f,0.3f * StaticVariables.speedOfTime, 0f);
			circ2d.enabled = true;
			box2d.enabled = false;
			circ2d.offset = new Vector2(0.0f,0.15f);
			circ2d.radius = 0.65f;
			animWaver.speed = 0f;
		}
		else if(isFriend && row == 1)
		{
			transform.localScale = new Vector3(1f,1f,1f);
			circ2d.enabled = true;
			box2d.enabled = false;
			circ2d.offset = new Vector2(0.05f,0.15f);
			circ2d.radius = 0.65f;
			animWaver.speed = 0.05f;
		}
		else if(!isFriend && row == 0)
		{
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			circ2d.enabled = true;
			box2d.enabled = false;
			circ2d.offset = new Vector2(0f,-0.15f);
			circ2d.radius = 0.65f;
			animWaver.speed = 0.15f;
		}
		else if(!isFriend && row == 1)
		{
			transform.localScale = new Vector3(1f,1f,1f);
			circ2d.enabled = true;
			box2d.enabled = false;
			circ2d.offset = new Vector2(0f,0f);
			circ2d.radius = 0.8f;
			animWaver.speed = 0.3f;
		}
		// Friends and enemies go on different physics layers and play different spawn sounds.
		if (isFriend) {
			gameObject.layer = 15;
			MasterAudio.PlaySound("NewFriend");
		}
		else {
			gameObject.layer = 10;
			MasterAudio.PlaySound("NewEnemy");
		}
		// Clearing idle lets Update run again and lets EnemiesCollisions re-enable its box
		// collider.
		idle = false;
		isVisible = true;
	}
	/// <summary>
	/// Inside this class, this hides UnityEngine.Object.Destroy, so an unqualified
	/// Destroy(gameObject, t) call lands here. It shows a popup when killed is true: gold when the
	/// score beats the level high score, green while the disguise is on, the default colour
	/// otherwise, and a red message for a friend. Exits pass false, so no popup appears.
	/// </summary>
	void Destroy(Object _object, float time = 0f, bool killed = true)
	{
		if (killed)
		{
			if (!isFriend)
			{
				if (GameService.scoreCurrent > GameService.highScoreCurrentLevel)
				{
					popingText.PopText
					(
						GameService.scoreCurrent.ToString(), 
						transform.position, 
						new Color(1f, 0.91f, 0.38f)
					);
				}
				else if (StaticVariables.instance.disguise.Disguised())
				{
					popingText.PopText
					(
						GameService.scoreCurrent.ToString(), 
						transform.position, 
						new Color(0, 1f, 0)
					);
				}
				else
				{
					popingText.PopText
					(
						GameService.scoreCurrent.ToString(), 
						transform.position
					);
				}
			}
			else
			{
				popingText.PopText
				(
					"NOOoo!", 
					transform.position, 
					Color.red
				);
			}
		}

		if(!reusable)
		{
			// Qualified so it reaches Unity's Destroy instead of this method.
			Object.Destroy(_object, time);
			System.GC.Collect(); // CALL THIS ON WEAK MOBILE DEVICES
		}
		else
			SetAsIdle(time);
	}

	public void SetInstantiateValues(Vector3 initPos, Quaternion initRot)
	{
		transform.position = initPos;
		transform.rotation = initRot;
	}

	/// <summary>
	/// The reset waits the same delay a real destroy would use.
	/// </summary>
	public void SetAsIdle(float time = 0f)
	{
		StartCoroutine(WaitAndDestroy(time));
	}

	/// <summary>
	/// Resets the character for reuse: it clears motion and the death spin, turns off colliders,
	/// moves the object to x = -20, sets HP back to 2 and deactivates the object. idle is set last,
	/// so EnemiesCollisions and Update treat the character as inactive only once it is fully
	/// parked.
	/// </summary>
	private IEnumerator WaitAndDestroy(float time)
	{
		yield return new WaitForSeconds(time);
		speedCountdown.HideFlame();
		speedCountdown.HideText();
		orgVelocity = Vector2.zero;
		dieCounter = 0f;
		circ2d.enabled = false;
		box2d.enabled = false;
		transform.position = new Vector3(-20f, 0f, 0f);
		HP = 2;
		rg2d.velocity = Vector2.zero;
		gameObject.SetActive(false);
		idle = true;
	}

	void OnBecameInvisibleCustom()
	{
		if(!isVisible) return;
		isVisible = false;

		// Dying characters, with HP below 2, leave without any effect.
		if(HP >= 2)
		{
			if(!isFriend) // Enemey
			{
				if(enemySurviveFX != null)
				{
					enemySurviveFX.transform.position = transform.position + new Vector3(-0.5f * StaticVariables.speedOfTime, 0f, 0f);
					enemySurviveFX.Play();
				}
				MasterAudio.PlaySound("ExitEnemy");
				
				// hide alert symbol
				StaticVariables.instance.Warning.HideAlert(this);
				
				// On the last life, the character's colliders are turned off and
				// DescriptionOfFailure takes over its object, instead of it being removed.
				if(StaticVariables.instance.livesScript.RemoveLife() == Lives.return_value.NO_LIVES)
				{
					circ2d.enabled = false;
					box2d.enabled = false;

					StaticVariables.instance.DescriptionOfFailure.SetCharacterAndShowDescription(this);

					StateManager.setState(StateManager.States.GameOver);
				}
				else
					Destroy(gameObject, 0.18f, false);
			}
			else // Friend
			{
				MasterAudio.PlaySound("ExitFriend");
				FriendSaved();
				Destroy(gameObject, 0.18f, false);
			}
		}
	}

	void FriendSaved()
	{
		Achievements.instance.OnLiberator();
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		// IgnoreCollision after the boost means each Alien pair triggers the boost only once and
		// then passes through each other.
		if(col.collider.tag == "Alien")
		{
			CalculateSpeedOnCollision(col.collider);
			
			Physics2D.IgnoreCollision(circ2d, col.collider);
		}
	}
	
	/// <summary>
	/// Only a friend hit by an enemy gets the boost, and each new hit restarts the timer. The other
	/// collider needs an EnemiesCollisions in its children, or reading characterControl throws.
	/// </summary>
	public void CalculateSpeedOnCollision(Collider2D col)
	{
		EnemiesCollisions otherObj = col.transform.GetComponentInChildren<EnemiesCollisions>();
		CharacterControl otherChar = otherObj.characterControl;
		
		if(isFriend && !otherChar.isFriend)
		{
			additionalSpeedOnCollision = speedUpOnCollision;
			timeTmpSpeedUp = timeSpeedUpCollision;
		}
	}

	/// <summary>
	/// HP 0 makes Update spin the character, and it is removed after dieTime with the kill popup.
	/// </summary>
	public void anihilate()
	{
		HP = 0;
		Destroy(gameObject, dieTime);
	}
	
	/// <summary>
	/// An enemy always loses HP. A friend loses HP only when bForceKillGoodGuy is true.
	/// </summary>
	public void Hurt(bool bForceKillGoodGuy)
	{
		if(!isFriend || (isFriend && bForceKillGoodGuy))
			HP--;
		if(!isFriend)
		{
			if(HP < 2)
			{
				circ2d.enabled = false;
				box2d.enabled = false;
				StaticVariables.instance.Warning.HideAlert(this);
			}
		}
		else // Friend
		{
			if(HP < 2)
			{
				circ2d.enabled = false;
				box2d.enabled = false;
				// A friend dropping below 2 HP costs a life unless invincibility is on. Running
				// out of lives ends the game.
				if (!StateManager.invincibility && StaticVariables.instance.livesScript.RemoveLife() == Lives.return_value.NO_LIVES)
					StateManager.setState(StateManager.States.GameOver);
			}
			// This slows a friend on every call, even when it lost no HP.
			orgVelocity /= 12f;
		}
		// This branch runs at HP 2 as well, so a friend that was hit without being forced still
		// plays its Dead animation.
		if(anim && HP <= 2)
		{
			anim.CrossFade(gameOverDescription + "Dead", 0f);
			if(!isFriend && HP < 2)
			{
				// A random sign is chosen for each axis, with a size between 20 and 30, so the
				// enemy is flung diagonally. It is removed after 0.81 s.
				int randomMinus = 1;
				if(Random.Range(0,2) == 0) randomMinus = -1;
				float randomForceX = Random.Range(20f,30f) * randomMinus;
				if(Random.Range(0,2) == 0) randomMinus = -1; else randomMinus = 1;
				float randomForceY = Random.Range(20f,30f) * randomMinus;
				orgVelocity = new Vector2(randomForceX, randomForceY);
				
				Destroy(gameObject, 0.9f * dieTime);
			}
			if(isFriend)
			{
				float randomAngle = Random.Range(-0.2f, 0.2f);
				iTween.RotateBy(gameObject, iTween.Hash("z", randomAngle, "easetype", iTween.EaseType.easeInOutExpo));
				// With no lives left, the friend is shown in the failure description instead of
				// falling away.
				if(StaticVariables.instance.livesScript.currentLives == 0)
				{
					StaticVariables.instance.DescriptionOfFailure.SetCharacterAndShowDescription(this);
				}
				else // fall
				{
					orgVelocity = new Vector2(Random.Range(-50f,50f),Random.Range(-50f,50f));
					// When time is scaled, the removal delay is four times longer: 3.24 s instead
					// of 0.81 s.
					if(StaticVariables.speedOfTime != 1f)
						Destroy(gameObject, 0.9f * dieTime * 4f);
					else
						Destroy(gameObject, 0.9f * dieTime);
				}
			}
		}
	}
}
