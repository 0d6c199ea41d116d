/*
 * Drives one reusable dropped bomb. DropBomb turns it into a falling physics body at a given spot,
 * a collision decides whether it hit an enemy, a friend or the ground, and OnExplode plays effects
 * and scoring. DestroyBomb then parks it off screen and marks it available again. While it falls,
 * FixedUpdate pushes it sideways based on the wind, the bird's boost and the bird's position on
 * screen, and flips and stretches the sprite to match. Every hit is also passed to BirdControl so
 * it can track the streak.
 */
using System.Collections;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public enum HitTarget
    {
        Ground, Enemy, Friend
    }

    public float bombRadius = 10f;
    public float bombForce = 100f;
    public float fuseTime = 1.1f;
    public bool canShitOnNothing = true;
    public float bombSpeed = 1.8f;

    public AudioClip boom;
    public GameObject explosion;
    public Animator splash;
    private ParticleSystem explosionFX;
    private ParticleSystem explosionFailFX;
    private ParticleSystem explosionFailGroundFX;
    private ParticleSystem splatFX;
    public Color colorTint = Color.white;
    private MesserInstant messerInstant;
    public bool missHitIncSpeed;
    private BirdControl birdControl;
    public Animator anim;
    public CircleCollider2D circ2d;
    public bool isGroundTouched;
    public Rigidbody2D rg2d;
    public Renderer ren;
    public Material shitMaterial;
    public bool ifLeaveOnGround = false;
    private bool dropping;
    private Vector3 orgScale;
    private Vector2 sideForce;
    private float additionalShitLong;

    void Awake()
    {
        isGroundTouched = false;
        ifLeaveOnGround = false;
        if (explosionFX == null)
        {
            explosionFX = StaticVariables.instance.explosionFX;
        }
        if (explosionFailFX == null)
        {
            explosionFailFX = StaticVariables.instance.explosionFailFX;
        }
        if (explosionFailGroundFX == null)
        {
            explosionFailGroundFX = StaticVariables.instance.explosionFailGroundFX;
        }
        if (splatFX == null)
        {
            splatFX = StaticVariables.instance.splatFX;
        }
        if (birdControl == null)
        {
            birdControl = StaticVariables.instance.birdControl;
        }
        if (messerInstant == null)
        {
            messerInstant = StaticVariables.instance.messerInstant;
        }
    }

    public Bomb DropBomb(Vector3 pos)
    {
        // Stops any pending BombDetonation from an earlier drop, so a delayed DestroyBomb cannot
        // park the bomb after it has been reused.
        StopAllCoroutines();
        isGroundTouched = false;
        ifLeaveOnGround = false;
        sideForce = Vector2.zero;
        rg2d.isKinematic = false;
        circ2d.enabled = true;
        transform.position = pos;
        rg2d.AddForce(new Vector2(0, -390));
        anim.CrossFade("egg", 0);
        anim.speed = 6f;
        // The scale is captured at each drop. DestroyBomb resets it to one, so flips and stretches
        // always start from the scale at drop time.
        orgScale = transform.localScale;
        dropping = true;
        return this;
    }

    public bool isAvailable()
    {
        return !dropping;
    }

    IEnumerator BombDetonation()
    {
        yield return new WaitForSeconds(fuseTime);
        DestroyBomb();
    }

    public void OnExplode(HitTarget hitTarget)
    {
        // One fewer bomb is counted as in flight; the count never goes below zero.
        messerInstant.bombDropped = Mathf.Max(messerInstant.bombDropped-1, 0);
        if (hitTarget == HitTarget.Enemy)
        {
            explosionFX.transform.position = transform.position;
            explosionFX.Emit(1);
            // For example, a bombForceUserHighScore of 0.456 adds Round(45.6) = 46 points.
            GameService.scoreCurrent += (int) Mathf.Round(messerInstant.bombForceUserHighScore*100f);
            birdControl.calculateLevelCharacters();
            birdControl.setSmile();
            MasterAudio.PlaySound("HitEnemy");
            DestroyBomb();

        }
        else if (hitTarget == HitTarget.Friend)
        {
            explosionFailFX.transform.position = transform.position;
            explosionFailFX.Emit(1);
            MasterAudio.PlaySound("HitFriend");
            DestroyBomb();
        }
        else if (hitTarget == HitTarget.Ground)
        {
            // A bomb set to stay on the ground rolls and only clears after fuseTime; otherwise it
            // clears at once.
            if (ifLeaveOnGround)
            {
                anim.CrossFade("eggroll", 0);
                StartCoroutine(BombDetonation());
            }
            else
            {
                explosionFailGroundFX.transform.position = transform.position;
                explosionFailGroundFX.Emit(1);
                MasterAudio.PlaySound("HitNothing");
                DestroyBomb();
            }
        }
    }


    /**
     * Destroy bomb
     */
    private void DestroyBomb()
    {
        circ2d.enabled = false;
        rg2d.velocity = Vector2.zero;
        rg2d.isKinematic = true;
        // Parking the bomb far off screen as a kinematic body with its collider off keeps it out
        // of play until the next drop.
        transform.position = new Vector3(-100, 100, 0);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.localScale = Vector3.one;
        dropping = false;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Friend and enemy hits both call Hurt(true) on the character. Only an enemy hit extends
        // the streak; ground and friend hits reset it.
        if (col.collider.tag == "Alien")
        {
            CharacterControl cc = col.gameObject.GetComponent<CharacterControl>();
            if (cc.isFriend)
            {
                OnExplode(Bomb.HitTarget.Friend);
                PlayerHitFriend();
            }
            else if (!cc.isFriend)
            {
                OnExplode(Bomb.HitTarget.Enemy);
                PlayerHitAlien();
            }

            cc.Hurt(true);
        }
        else if (col.collider.tag == "Ground")
        {
            isGroundTouched = true;
            OnExplode(Bomb.HitTarget.Ground);
            PlayerHitGround();
        }
    }

    public void FixedUpdate()
    {
        if (!dropping)
        {
            return;
        }

        // If the game leaves Play mid-fall, the bomb is cleared at once.
        if (StateManager.state != StateManager.States.Play)
        {
            DestroyBomb();
            return;
        }

        // The bird's x position as a share of half the view width, with the left half clamped to
        // 0. For example, x 4 with aspect 1.5 and size 5 gives 4 / 7.5, about 0.53.
        var screenXMax = (Mathf.Max(birdControl.transform.position.x, 0f)) /
            (Camera.main.aspect * Camera.main.orthographicSize);

        if (isGroundTouched)
        {
            // On the ground the bomb is pushed along with the wind, plus part of the bird's boost.
            sideForce.x = 1.2f * (birdControl.windSpeed * 18f + birdControl.windSpeed * 6f * birdControl.getMoveStatePercent());
        }
        else
        {
            // In the air the push depends on how strong the bird's boost is and how far right the
            // bird is, scaled by bombSpeed. It is zero when the bird is at or left of the centre.
            sideForce.x = -2.4f * (birdControl.windSpeed * 6f * birdControl.getMoveStatePercent())* screenXMax * bombSpeed;
        }

        if (birdControl.getMoveStatePercent() > 0f && screenXMax > 0f)
        {            
            transform.localScale = new Vector3(-orgScale.x, orgScale.y, orgScale.z);
        }
        else
        {
            transform.localScale = orgScale;
        }

        // Keeps the flip chosen above, and stretches vertically by additionalShitLong only while
        // airborne.
        transform.localScale = new Vector3(transform.localScale.x, orgScale.y + orgScale.y * (isGroundTouched ? 0f : additionalShitLong), orgScale.z);
        // The side force must have no vertical part so it does not change the fall.
        sideForce.y = 0;

        rg2d.AddForce(sideForce);
    }

    /// <summary>
    /// Sets the extra vertical stretch used while airborne; 0.5 makes the bomb 1.5 times its height
    /// at drop time.
    /// </summary>
    public void setLongShit(float f)
    {
        additionalShitLong = f;
    }

    private void PlayerHitAlien()
    {
        birdControl.PlayerHitAlien();
    }

    private void PlayerHitGround()
    {
        birdControl.PlayerHitGround();
    }

    private void PlayerHitFriend()
    {
        birdControl.PlayerHitFriend();
    }
}
