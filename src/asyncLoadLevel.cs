/*
 * Loads a scene by build index in the background, writes progress to an optional Text, and holds
 * activation until loading reaches 0.9. AllowSceneToLoad and Wait call each other once per fixed
 * step until then; after activation it waits for the load to finish plus one second, then destroys
 * its own object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class asyncLoadLevel : MonoBehaviour 
{
    public int levelIdToLoad;
    AsyncOperation async;
    public Text loading;

	void Start()
	{
		// Wait yields one fixed step before calling AllowSceneToLoad, so LoadLevel has already set
		// async by then.
		StartCoroutine(Wait());
		StartLoading();
	}

	public void StartLoading()
	{     
		StartCoroutine(LoadLevel(levelIdToLoad));
	}

	IEnumerator LoadLevel(int levelID)
	{
		async = Application.LoadLevelAsync(levelIdToLoad);
		async.allowSceneActivation = false;
		AllowSceneToLoad();

		while (!async.isDone)
		{
			if(loading)
				loading.text = "Loading..." + Mathf.CeilToInt(async.progress * 100) + "%";
			yield return null;
		}

		if(async.isDone)
		{
			if(loading)
				loading.text = "Loading...100%";
		}
		yield return async;
	}

	public void AllowSceneToLoad()
	{
		if (async.progress >= 0.9f)
		{
			async.allowSceneActivation = true;
			StartCoroutine(Wait(true));
		}
		else
		{
			if(loading)
				loading.enabled = true;
			StartCoroutine(Wait());
		}
	}

    IEnumerator Wait(bool destroyAfter = false)
    {
       yield return new WaitForFixedUpdate();
	   if(destroyAfter)
       {
		   while(!async.isDone)
		   {
				yield return new WaitForFixedUpdate();
		   }
			yield return new WaitForSeconds(1);
			DestroyGameObject();
       }
	   else
	   {
			AllowSceneToLoad();
	   }
       yield return null;
	}

	public void DestroyGameObject()
	{
		AllowSceneToLoad();
		Destroy(this.gameObject);
	}
}
