using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Only one instance is expected, because every static member goes through the last one to run
/// Awake.
/// </summary>
public class AdController : MonoBehaviour {
    
    private Dictionary<System.Type, bool> networkTypes = new Dictionary<System.Type, bool>() {
    	{typeof(TestNetwork), true}
        //put your ad network here and set it to true if you want to use it!
    };

    private Dictionary<AdNetwork, bool> networks = new Dictionary<AdNetwork, bool>();

    [SerializeField] private int maxAdsPerSession;

    [HideInInspector]
    public static int adsShownThisSession = 0; //keeps track of the max ads per session

    private static bool isAdShowing = false;

    public static bool IsAdShowing { get { return isAdShowing; } } // you can use this to check if an ad is currently showing

    public static int AdsShownThisSession { get {return adsShownThisSession;} }
    
    private static AdController _singleton;
    
    private void Awake(){
	    foreach(KeyValuePair<System.Type, bool> pair in networkTypes){ //get the ad networks we want to use
	        try{
		        AdNetwork network = (AdNetwork) gameObject.AddComponent(System.Type.GetType(pair.Key.ToString())); //addthe ad network component
		        networks.Add(network, pair.Value);
		        network.Init();
	        }
	        catch(System.InvalidCastException ice){
		        Debug.LogError("AD WRAPPER: Woah! Looks like your type " + pair.Key.ToString() + " doesn't inherit from the AdNetwork class. You should make sure that happens! " + ice.ToString());
	        }
	    }

	    DontDestroyOnLoad(gameObject);
	    // The static CacheAds and ShowAd read _singleton, so calling them before this Awake throws
	    // NullReferenceException.
	    _singleton = this;
    }
    
    private void Start(){
        //get things going
	    CacheAds();
        // StartCoroutine runs CacheAd up to its first yield right away, so a network that caches
        // synchronously is already ready here.
        StartCoroutine(ShowAd()); //try to show an ad (if one is cached)
    }

    public static void CacheAds(){

		foreach(KeyValuePair<AdNetwork, bool> networkPair in _singleton.networks){
            if(networkPair.Value){
			    _singleton.StartCoroutine(networkPair.Key.CacheAd()); //start caching ads for the ad networks you want to use
            }
		}
	}

    public static IEnumerator ShowAd(string location = ""){
        
        // The count is static, so the limit holds across scenes. A maxAdsPerSession of 0 blocks
        // every ad.
        if(adsShownThisSession < _singleton.maxAdsPerSession){
		    foreach(KeyValuePair<AdNetwork, bool> network in _singleton.networks){ //loop through all the ad networks in order, pick the first ad network that is ready
			    if(network.Key.AdIsReady){
                    isAdShowing = true;
				    network.Key.ShowAd(); //show the ad
                    
                    // Checks once per frame, and isAdShowing stays true until the network calls
                    // FinishShowingAd.
                    while(!network.Key.AdFinishedShowing){ //wait till we finished showing ad
                        yield return null;
                    }

                    isAdShowing = false;
                    
				    CacheAds(); //start caching ads again, whether we showed an ad or not
                    // Counted only after the ad finishes. If no network is ready, nothing is
                    // counted.
                    adsShownThisSession ++; //track how many ads are shown this session
				    break;
			    }
		    }
        }else{

            Debug.Log("AD WRAPPER: Max amount of ads already shown this session! No ad shown.");
        }
	}
}
