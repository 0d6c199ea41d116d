/*
 * Moves the main bird sideways, handles the player's touches and picks its animation. Each physics
 * step moves the bird by a fixed wind drift plus a boost from taps, and that boost fades over
 * timeAddVelXMax seconds after the last tap. A touch on the right side of the screen drops a bomb
 * through messerInstant, and a touch on the left side adds boost. Short smile and mess timers
 * decide which animation plays. The bird also counts a streak of bombs that hit aliens and reports
 * achievements when the streak reaches set lengths. Update only runs during Play, while movement
 * also runs during Pause.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class BirdControl : MonoBehaviour
{

    public static string birdName = "mainBird";
    public bool isStatic;
    public bool isMoveAutomatic;
    public Vector2[] velocities;
    public MesserInstant messerInstant;
    public Animator anim;
    public SpriteRenderer spriteRenderer;
    public float currForce;
    public int rightEnemyRow = 0;
    public float xMaxEnemyPos;
    private LevelConfig levelConfig;

    public float windSpeed;
    public float backSpeed;
    public float forwardSpeed;
    public Vector3 startingPosition;
    private int updown = -1;
    public float secsChangeMove = 1f;
    public Rigidbody2D rgb2d;
    public AdditionalBirds additionalBirds;
    private int consecutiveHitsOnAliens;
    public int posY;
    public float timeHold = 0.5f;

    void Awake()
    {
        // Stamina starts full; Update refills it over time, capped at force.
        currForce = force;
    }

    public void MoveToStartingPosition()
    {
        this.gameObject.transform.position = startingPosition;
        // Clears both boost values and the body's velocity so the bird does not keep any momentum
        // after it is put back.
        addVelX = 0f;
        addVelStatX = 0f;
        rgb2d.velocity = Vector2.zero;
        additionalBirds.InitializeFollowingBirds();
        StaticVariables.instance.stateManager.setBird(MaintainBirdSlots.mainBirdID);
    }

    private float xBirdSize;

    private void calculateBirdSize()
    {
        xBirdSize = this.gameObject.GetComponent<Renderer>().bounds.size.x;
    }

    public void calculateLevelCharacters()
    {
        if (levelConfig != null)
        {
            levelConfig.refreshAvailableCharacters(this + "calculateLevelCharacter()");
            levelConfig.refreshAvailableBirds();
        }
    }

    private void Start()
    {
        // These per-frame values are also reset at the end of every Update.
        xMaxEnemyPos = -22f;
        rightEnemyRow = 0;
        // Starting the timer at its maximum makes getMoveStatePercent return 0, so there is no
        // boost before the first tap.
        timeAddVelX = timeAddVelXMax;
        calculateBirdSize();
        levelConfig = StaticVariables.instance.levelConfig;
        StartCoroutine(Mover());
        anim.CrossFade(birdName + "Idle", 0);
    }

    private float timeAddVelX;
    private float timeAddVelXMax = 0.85f;
    public float addVelX;
    public float addVelStatX;

    public float getMoveStatePercent()
    {
        // Gives 0 when timeAddVelX has reached its cap and nears 1 right after taps. For example,
        // with a cap of 0.85 one tap drops the timer to about 0.304, which gives about 0.64; a
        // second tap drops it to about 0.108, which gives about 0.87.
        return 1f - timeAddVelX / timeAddVelXMax;
    }

    public float getSpeedPercent()
    {
        // Expresses the current boost as a share of its cap, -velModifierMax * windSpeed.
        return addVelX / (-velModifierMax * windSpeed);
    }

    private void Update()
    {
        // No game actions performed when not in Play state!
        if (StateManager.state != StateManager.States.Play)
        {
            return;
        }

        // The refill follows speedOfTime, so stamina does not come back while time is stopped.
        currForce = Mathf.Min(force, currForce + Time.deltaTime * StaticVariables.speedOfTime * forceIncreaseSec);
        // The timer grows without limit here; MoveCalc clamps it to timeAddVelXMax.
        timeAddVelX += Time.deltaTime* StaticVariables.speedOfTime;

        TapSelectMaster();

        rightEnemyRow = 0;
        xMaxEnemyPos = -22f;
    }

    public float velModifier;
    public float velModifierMax;
    public float aplifier = 10f;
    public float force = 100;
    public float forceDecreaseTap = 15f;
    public float forceIncreaseSec = 12f;

    private void FixedUpdate()
    {
        if (StateManager.state == StateManager.States.Play)
        {
            MoveCalc();
            calcSmiling();
            calcMessing();
            setAnim();
        }
        else if (StateManager.state == StateManager.States.Pause)
        {
            // speedOfTime is 0 while paused, so the bird stands still.
            MoveCalc();
        }
    }

    public float smileTime = 1f;
    private float currSmileTime = 0f;
    private bool isSmiling;
    public void setSmile()
    {
        isSmiling = true;
        currSmileTime = smileTime;
    }
    public float messTime = 0.2f;
    private float currMessTime = 0f;
    private bool isMessing;

    private void calcSmiling()
    {
        // Counts down in scaled time and stops at zero, which ends the smile.
        currSmileTime -= Time.deltaTime * StaticVariables.speedOfTime;
        if (currSmileTime < 0)
        {
            currSmileTime = 0f;
            isSmiling = false;
        }
    }
    private void setMess()
    {
        isMessing = true;
        currMessTime = messTime;
    }
    private void calcMessing()
    {
        currMessTime -= Time.deltaTime * StaticVariables.speedOfTime;
        if (currMessTime < 0)
        {
            currMessTime = 0f;
            isMessing = false;
        }
    }
    public void setAnim()
    {
        // Mess has priority and is crossfaded again every step while it lasts. The other branches
        // first check the current state so that a running clip is not restarted.
        if (isMessing)
        {
            anim.CrossFade(birdName + "Mess", 0);
        }
        else
        if (addVelStatX > 0)
        {
            if (isSmiling)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(birdName + "FlyLaugh"))
                {
                    anim.CrossFade(birdName + "FlyLaugh", 0);
                }
            }
            if (!isSmiling)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(birdName + "Fly"))
                {
                    anim.CrossFade(birdName + "Fly", 0);
                }
            }
        }
        else
        {
            if (isSmiling)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(birdName + "IdleLaugh"))
                {
                    anim.CrossFade(birdName + "IdleLaugh", 0);
                }
            }
            if (!isSmiling)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(birdName + "Idle"))
                {
                    anim.CrossFade(birdName + "Idle", 0);
                }
            }
        }
    }

    private void TapSelectMaster()
    {
        // When the pointer is over a UI element, none of this frame's touches are handled.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        // The screen is split at screenXSplit. On the right side a new touch drops a bomb and a
        // lifted touch calls disableGroundLeave; on the left side a new touch adds boost.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
            {
                if (touch.position.x >= StateManager.screenXSplit)
                {
                    messerInstant.disableGroundLeave();
                }
            }
            if (touch.phase == TouchPhase.Began)
            {
                if (touch.position.x >= StateManager.screenXSplit)
                {
                    DropButton();
                }
                else
                {
                    MoveClick();
                }
            }
        }
    }

    /// <summary>
    /// Mouse version of the controls. The left button drops a bomb. The right button adds boost
    /// only while stamina is above forceDecreaseTap, and each boost spends that amount.
    /// </summary>
    private void MouseSelectMaster()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            DropButton();
        }
        if (Input.GetMouseButtonDown(1))
        {
            if (currForce > forceDecreaseTap)
            {
                MoveClick();
                currForce = Mathf.Max(0f, currForce - forceDecreaseTap);
            }
        }
    }


    private void MoveCalc()
    {
        if (timeAddVelX > timeAddVelXMax)
        {
            timeAddVelX = timeAddVelXMax;
        }

        // The stored boost fades linearly as the timer climbs back to its cap.
        addVelX = getMoveStatePercent() * addVelStatX;

        // The horizontal speed is the wind drift plus the boost. For example, backSpeed 1,
        // windSpeed -2, forwardSpeed 1 and addVelX 3 give 1, so the bird moves right.
        Vector2 vel = new Vector2(backSpeed*windSpeed + forwardSpeed*addVelX, 0);

        // Half the visible width of the orthographic view minus half the bird's width, which is
        // the furthest the bird's centre may go in either direction.
        float screenRadiusX = Camera.main.aspect * Camera.main.orthographicSize - xBirdSize/2;

        var position = rgb2d.position;
        // Velocity is applied while the bird is inside both edges, or when it sits at an edge and
        // moves back inward. Otherwise only the (zero) vertical part is kept, so the bird stops at
        // the screen border.
        if ((position.x < screenRadiusX || position.x >= screenRadiusX && vel.x<0) && (position.x > -screenRadiusX || position.x <= -screenRadiusX && vel.x>0))
        {
            rgb2d.velocity = vel * StaticVariables.speedOfTime;
        }
        else
        {
            rgb2d.velocity = new Vector2(0,vel.y) * StaticVariables.speedOfTime;
        }
    }

    public void MoveClick()
    {
        // Shrinking the timer raises getMoveStatePercent, so the fade restarts from a stronger
        // boost.
        timeAddVelX /= 2.8f;

        float myVelModifier = velModifier * windSpeed;
        float myVelModifierMax = velModifierMax * windSpeed;
        addVelStatX -= myVelModifier;
        // Keeps the boost at or below its cap, -velModifierMax * windSpeed, which is positive as the
        // wind speed is negative, so repeated taps cannot push it past that.
        addVelStatX = Mathf.Min(addVelStatX, -myVelModifierMax)* StaticVariables.speedOfTime;
        // Plays the tap sound on every boost.
        MasterAudio.PlaySound("FlyTap");
    }

    public void DropButton()
    {
        setMess();
        messerInstant.dropBomb();
    }

    /// <summary>
    /// Flips updown each run. When isMoveAutomatic is set, it waits secsChangeMove seconds and
    /// starts a new copy of itself, so it repeats; otherwise it runs only once.
    /// </summary>
    IEnumerator Mover()
    {
        float waitTime = secsChangeMove;

        updown *= -1;

        if (isMoveAutomatic)
        {
            yield return new WaitForSeconds(waitTime);
            StartCoroutine(Mover());

        }
        yield return null;
    }

    public void ResetHitsOnAliens()
    {
        if (consecutiveHitsOnAliens != 0)
        {
            consecutiveHitsOnAliens = 0;
        }
    }

    public void PlayerHitAlien()
    {
        // The checks use equality, so each achievement is reported once per streak as the count
        // passes 10, 50 and 200.
        ++consecutiveHitsOnAliens;
        if (consecutiveHitsOnAliens == 10)
        {
            Achievements.instance.OnGoodMesser();
        }
        if (consecutiveHitsOnAliens == 50)
        {
            Achievements.instance.OnExcellentMesser();
        }
        if (consecutiveHitsOnAliens == 200)
        {
            Achievements.instance.OnAwesomeMesser();
        }
    }

    public void PlayerHitGround()
    {
        // A bomb that hits the ground breaks the streak.
        consecutiveHitsOnAliens = 0;
        Achievements.instance.OnBlindMesser();
    }

    public void PlayerHitFriend()
    {
        // Hitting a friend also breaks the streak.
        consecutiveHitsOnAliens = 0;
        Achievements.instance.OnNeverGiveUp();
    }
}
