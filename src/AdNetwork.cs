/*
 * Base for an ad provider: subclasses implement OnInit, OnCacheRequested and OnShowAd and report
 * back through CacheSuccess, CacheFail and FinishShowingAd, which set the AdIsReady and
 * AdFinishedShowing flags. Call Init, then CacheAd, then ShowAd once AdIsReady is true.
 */
using UnityEngine;
using System.Collections;

public abstract class AdNetwork : MonoBehaviour {

	public enum CacheStatus { NotStarted, Success, Failure };

	protected bool adFinishedShowing;
	protected bool adIsReady;

	public CacheStatus cacheStatus;

	public bool AdFinishedShowing { get { return adFinishedShowing; } }
	public bool AdIsReady { get { return adIsReady; } }

	public void Init (){
		DontDestroyOnLoad(this);
		OnInit();
	}

	protected abstract void OnInit();

	public IEnumerator CacheAd(){

		if (AdIsReady) {
			Debug.Log ("ADS: ad from " + GetType().Name + " is already cached, exiting cache method.");
			yield break;
		}

		cacheStatus = CacheStatus.NotStarted;

		OnCacheRequested();
	}

	protected abstract void OnCacheRequested(string location = null);

	public void ShowAd(string location = null){
		// Cleared before OnShowAd so a provider that calls FinishShowingAd inside OnShowAd leaves
		// the flag true.
		adFinishedShowing = false;
		OnShowAd(location);
	}

	protected abstract void OnShowAd(string location = null);

	protected void FinishShowingAd(string message = null){
	    adFinishedShowing = true;
	    // Clearing readiness lets the next CacheAd request a new ad instead of exiting early.
	    adIsReady = false;
	}

    protected void CacheSuccess(string message = null){
		adIsReady = true;
		cacheStatus = CacheStatus.Success;
	}

	protected void CacheFail(string message = null){
		adIsReady = false;
		cacheStatus = CacheStatus.Failure;

        OnCacheFail(); 
	}

    protected virtual void OnCacheFail(){
		// By default each failure restarts caching, so retries continue until a cache succeeds.
		StartCoroutine(CacheAd());
    }

}
