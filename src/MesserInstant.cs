/*
 * Drops bombs from a pool of fifteen Bomb instances made in Start from the bomb prefab. In Update
 * during Play, a drop happens when dropBomb has set a request or when bombForceUser, which grows
 * with scaled time, passes 1. The first available pooled bomb is launched from an offset below
 * this object, and disableGroundLeave later settles the last bomb laid.
 */
using UnityEngine;
using System.Collections.Generic;

public class MesserInstant : MonoBehaviour
{
    public int bombLimit = 1;
    public int bombCount = 10;
    public int currBombCount = 10;
    public int bombDropped;
    public GameObject bomb;
    Bomb lastLayedBomb;

    public float bombForceUser;
    public float bombForceUserHighScore;
    public Texture debugTexture;

    public const int maxBombCount = 15;
    public bool startDropping;
    public Texture2D emptyTex;
    public Texture2D fullTex;
    public float bombForcePower = 0.0f;

    public Vector2 pos = new Vector2(0.17f, 0.02f);
    public Vector2 size = new Vector2(128, 32);
    public Color barColor = Color.yellow;
    public bool lifeBar = false;


    public float speedShitTime = 1.0f;
    public bool unlimitedBombs = true;
    public bool always1Point = true;
    GameObject tapTutorialBegin;
    GameObject tapTutorialMaster;
    public BirdControl bc;

    public Rigidbody2D rigidBody2d;
    private bool ifDropBomb;
    float timeLongShit;
    float timeLongShitMax =0.21f;

    /* BombPacket */
    public List<Bomb> bombs;

    void Awake()
    {
        currBombCount = bombCount;
        bombForceUser = bombForcePower;
    }

	void Start()
	{
		CreateBombs ();
	}

    private void CreateBombs()
    {
        // Clearing first keeps the pool at exactly maxBombCount even if the serialized list
        // already held entries.
        bombs.Clear();
        for (int i = 0; i < MesserInstant.maxBombCount; i++)
        {
            GameObject go = GameObject.Instantiate(bomb) as GameObject;
            bombs.Add(go.GetComponent<Bomb>());
        }
    }

    #region functions

    public void dropBomb()
    {
        ifDropBomb = true;
        MasterAudio.PlaySound("DropBomb");
    }



    #endregion
    public void disableGroundLeave()
    {
        if (lastLayedBomb != null)
        {
            lastLayedBomb.ifLeaveOnGround = false;
            if (lastLayedBomb.isGroundTouched)
                lastLayedBomb.OnExplode(Bomb.HitTarget.Ground);
            lastLayedBomb = null;
        }
    }
    void Update()
    {
        // Pausing or leaving Play discards a pending request rather than keeping it for later.
        if (StateManager.state != StateManager.States.Play || StaticVariables.speedOfTime == 0.0f)
        {
            ifDropBomb = false;
            return;
        }

        if (ifDropBomb || bombForceUser > 1.0f)
        {
            // If no pooled bomb is available, the request is still cleared below, so the drop is
            // lost rather than queued.
            if (currBombCount > 0)
			{
                timeLongShit = 0;
                for(int i = 0; i < bombs.Count; i++)
				{
                    if(bombs[i].isAvailable())
					{
						lastLayedBomb = bombs[i].DropBomb(transform.position + new Vector3(-0.54f, -0.85f, 0.0f));
                        bombDropped++;
                        // With always1Point set, the stored force is 0.01 instead of the
                        // accumulated value.
                        bombForceUserHighScore = always1Point ? 0.01f : bombForceUser;
                        bombForceUser = bombForcePower;
                        if (!unlimitedBombs)
                            currBombCount--;
                        break;
					}
				}
            }
        }
        ifDropBomb = false;

        // With bombForcePower 0 and both speedOfTime and speedShitTime at 1, bombForceUser rises
        // by about 1 per second and triggers a drop once it passes 1. A nonzero bombForcePower
        // pins it to that value instead.
        if (currBombCount > 0 && bombForcePower == 0.0f)
            bombForceUser += Time.deltaTime * StaticVariables.speedOfTime / speedShitTime;
        if (bombForcePower != 0.0f)
            bombForceUser = bombForcePower;

        // Holding the button builds timeLongShit up to 0.21; each drop resets it to 0.
        if (Input.GetMouseButton(0))
            timeLongShit = Mathf.Min(timeLongShitMax, timeLongShit + Time.deltaTime * StaticVariables.speedOfTime);
    }
}
