/*
 * Controls one follower bird: it loads a bird from the level config, trails a given transform
 * through its follow script, and runs iTween animations for taking over as main bird or flying
 * away. SwitchMainBird's move tween calls back into AdditionalBirds on completion to finish the
 * handover.
 */
using UnityEngine;

public class FollowingBird : MonoBehaviour 
{
    public string birdName;
    public int birdId;
    Transform transformToFollow;
	Bird birdScript;
    public SmoothFollowObject followScript;
    public Animator anim;
    public SpriteRenderer spriteRenderer;
    public string[] animStatesToRandomize;

    public int InitializeBirdWithID (int _birdID)
    {
        LevelConfig.birdReturn ret = StaticVariables.instance.levelConfig.getBirdWithID (_birdID, out birdScript);
        // Only a bird the config reports SELECTED is accepted and returns 0; anything else returns
        // -1. Its animation is the bird name plus a random entry from animStatesToRandomize.
        if (birdScript != null && ret == LevelConfig.birdReturn.SELECTED)
        {
        	birdName = birdScript.name;
            anim.Play (birdName + animStatesToRandomize [Random.Range(0, animStatesToRandomize.Length)], 0);
            birdId = _birdID;
        	return 0;
        }
        return -1;
    }

    // updates the followScript's variable transformToFollow, which determines the bird that you follow
    public void SetNewTransformToFollow (Transform newTransform)
    {
        followScript.SetNewTransform(newTransform);
    }

    public void SwitchMainBird (AdditionalBirds mainBird)
    {   
        // The follow script is removed so it stops pulling the bird, and time speed drops to 0
        // until AdditionalBirds raises it again.
        Destroy(followScript);
        StaticVariables.speedOfTime = 0;
        
        iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,
            "time",0.2f));
        // The move ends on the main bird's position shifted 10 units along z, and iTween then
        // calls OnFinishedAnim here with mainBird.
        iTween.MoveTo(gameObject,iTween.Hash("position",mainBird.gameObject.transform.position + new Vector3(0,0,10),
            "oncomplete","OnFinishedAnim",
            "oncompleteparams",mainBird,
            "time",0.2f));
    }

    void OnFinishedAnim (AdditionalBirds mainBird)
    {
        mainBird.OnAdditionalBirdFinishedAnim();
    }

    public void FlyAway(AdditionalBirds mainBird = null)
    {
        iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,
            "time",1f));
        iTween.MoveAdd(gameObject,iTween.Hash("amount",new Vector3(3,2,0),
            "oncomplete","DestroyObject",
            "time",1f));
    }

    public void DestroyObject ()
    {
        Destroy(this.gameObject);
    }
}
