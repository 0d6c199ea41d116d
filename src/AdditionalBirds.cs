/*
 * Spawns a follower bird for each bird registered from a READY slot and chains them so each trails
 * the one ahead. When asked, it swaps the first follower in as the main bird. AddFollowingBirds
 * and RemoveBird maintain the id-to-slot map that InitializeFollowingBirds reads, and the
 * resulting list goes to the accept canvas, which watches it. RemoveBirdAndChangeCurrent starts a
 * tween whose end calls OnAdditionalBirdFinishedAnim. That call restores time speed, sets the new
 * main bird, puts its slot on cooldown and blinks the player. On game over every follower is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditionalBirds : MonoBehaviour
{
    public GameObject additionalBirdPrefab;
    public Transform transformToFollow;
    public Lives livesScript;
    public SpriteRenderer[] birdAndShades;
	public int limitForBirds = 3;

    Dictionary<int,BirdSlot> birdIDS = new Dictionary <int, BirdSlot >();
    public List<FollowingBird> followingBirds = new List<FollowingBird>();

    void LateUpdate ()
    {
        if (StateManager.state == StateManager.States.GameOver)
        {
            if (followingBirds.Count != 0)
            {
                RemoveBirdsFromScene();
            }
        }
    }

    public int GetLeftBirdsAmount ()
    {
        return followingBirds.Count;
    }

    public void AddFollowingBirds(int id, BirdSlot slot)
    {
    	birdIDS.Add (id, slot);
    }

    public void RemoveBird(int id)
    {
    	birdIDS.Remove(id);
    }

    public void RemoveBirdsFromScene()
    {
        foreach (FollowingBird followingBird in followingBirds)
        {
            followingBird.DestroyObject();
        }
        followingBirds.Clear();
    }

    public void InitializeFollowingBirds ()
    {
        if (followingBirds.Count != 0)
        {
            return;
        }
        FollowingBird toAdd;
        int counter = 0;
        // Followers are chained in the map's enumeration order. counter grows only when a bird is
        // kept, so followingBirds[counter - 1] is the last bird added, and the first kept bird
        // follows transformToFollow.
        foreach (int id in birdIDS.Keys)
        {
            toAdd = SpawnBird();
            // A bird is dropped when the config does not report it SELECTED or its slot is not
            // READY, for example a slot still on cooldown.
            if (toAdd.InitializeBirdWithID(id) != 0 || birdIDS[id].state != BirdSlot.stateOfSlot.READY)
            {
                Debug.Log ("Bird with ID " + id + " returned != 0. He is not available.");
                Destroy (toAdd.gameObject);
                continue;
            }
            if (followingBirds.Count <= 0)
            {
                toAdd.SetNewTransformToFollow(transformToFollow);
            }
            else
            {
                toAdd.SetNewTransformToFollow(followingBirds[counter - 1].gameObject.transform);
            }
            if (toAdd != null)
            {
                followingBirds.Add(toAdd);
            }
            counter++;
        }
        livesScript.ResetLives();
        StaticVariables.instance.canvasAcceptBirds.ShowCanvas(followingBirds);
    }

    FollowingBird SpawnBird()
    {   
        GameObject go = Instantiate (additionalBirdPrefab) as GameObject;
        return go.GetComponent<FollowingBird>();
    }

    public void RemoveBirdAndChangeCurrent()
    {
        if (followingBirds.Count > 0)
        {
            if (followingBirds.Count > 1)
            {
                // The second follower is retargeted to the main transform before the first one
                // leaves the chain.
                followingBirds[1].SetNewTransformToFollow(transformToFollow);
            }

            // A freshly spawned bird plays the FlyLaugh animation and flies away, destroying
            // itself when its tween ends.
            FollowingBird newMainBird = SpawnBird();
            newMainBird.anim.Play (BirdControl.birdName + "FlyLaugh", 0);
            newMainBird.FlyAway ();
            followingBirds [0].SwitchMainBird (this);
        }
    }


    public void OnAdditionalBirdFinishedAnim()
    {
        StartCoroutine(SmoothAddTime());
        StaticVariables.instance.stateManager.setBird(followingBirds[0].birdId);
        birdAndShades[0].color += new Color(0f, 0f, 0f, 1f);
        // Unity defers Destroy to the end of the frame and the list still holds the entry, so the
        // next lines can still read its birdId.
        Destroy (followingBirds[0].gameObject);
        birdIDS[followingBirds[0].birdId].SetSlotOnCooldown();
        followingBirds.RemoveAt(0);
        StartBlinking();
    }

    IEnumerator SmoothAddTime()
    {
        yield return new WaitForFixedUpdate();
        while (StaticVariables.speedOfTime < 1f)
        {
            // Time speed rises by the smoothed frame time on each fixed step, climbing back from
            // the 0 set by SwitchMainBird until it reaches 1.
            StaticVariables.speedOfTime += Time.smoothDeltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    public void UserDeclinedAdditionalBirds()
    {
        foreach(FollowingBird followingBird in followingBirds)
        {
            Destroy(followingBird.gameObject);
        }
        followingBirds.Clear();
        livesScript.ResetLives();
    }

    public void UserAcceptedAdditionalBirds()
    {
    	if (followingBirds.Count == 3)
    	{
    		Achievements.instance.OnAlliedForces();
    	}
    }

    public void StartBlinking ()
    {
        StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        float delayBetweenBlinks = 0.3f;
        float removeFromDelay = 0.03f;
        // Each cycle hides and then shows both renderers. The delay shrinks by a step that itself
        // shrinks, giving 0.3, 0.27, 0.241 and so on, for 13 cycles before invincibility is
        // removed.
        while (delayBetweenBlinks > 0)
        {
            birdAndShades[0].color = new Color (1f,1f,1f,0f);
            birdAndShades[1].color = new Color (1f,1f,1f,0f);
            yield return new WaitForSeconds(delayBetweenBlinks);
            birdAndShades[0].color = new Color (1f,1f,1f,1f);
            birdAndShades[1].color = new Color (1f,1f,1f,1f);
            yield return new WaitForSeconds(delayBetweenBlinks);
            delayBetweenBlinks -= removeFromDelay;
            removeFromDelay -= 0.001f;
        }
        birdAndShades[0].color = new Color (1f,1f,1f,1f);
        birdAndShades[1].color = new Color (1f,1f,1f,1f);
        livesScript.RemoveInvincibility();
    }
}
