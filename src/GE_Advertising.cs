/*
 * Wraps the IronSource SDK for one scene object. init stores the app key and interstitial IDs,
 * subscribes to SDK events and starts the SDK; other code then polls canShowInterstitial or
 * canShowRewardVideo and calls the Show methods. SDK callbacks return through the handler methods,
 * which restore music volume, run the stored interstitial callback or raise this class's reward
 * events. Subscriptions are re-made on enable and dropped on disable, and the static Instance
 * points at the first object to wake.
 */
using System;
using UnityEngine;
using Facebook.Unity;
public class GE_Advertising : MonoBehaviour {
    private string appID;
    private string[] _interstitialIDs;
    public static GE_Advertising Instance;
    public bool canShowRewardVideo {
        get {
            return IronSource.Agent.isRewardedVideoAvailable ();
        }
    }

    /// <summary>
    /// Reading this property has a side effect: when no interstitial is ready it asks the SDK to
    /// load one and reports false, so a later read can succeed.
    /// </summary>
    public bool canShowInterstitial {
        get {
            if (!IronSource.Agent.isInterstitialReady()) {
                IronSource.Agent.loadInterstitial ();
                return false;
            }
            return true;
        }
    }

    private bool _hasConnected = false;

    /// <summary>
    /// appIDs must hold at least two entries; only the one at index 1 is passed to the SDK.
    /// </summary>
    public void init(string[] appIDs, string[] admobInterstitialIDs) {
        appID = appIDs [1];
        _interstitialIDs = admobInterstitialIDs;

        RegisterEvents ();
        StartAdvertisers ();
    }

    void Awake(){
        // A later object leaves Instance unchanged, so the first awakened one stays in use.
        if (Instance == null) {
            Instance = this;
        }
    }
    void OnEnable(){
        RegisterEvents ();
    }

    void OnDisable(){
        UnregisterEvents ();
    }

    public void StartAdvertisers(){
        string advertisingId = GE_UniqueIdentifier.generateDeviceUniqueIdentifier (true);
        IronSource.Agent.init(appID);
        IronSource.Agent.validateIntegration();
    }

    private void RegisterEvents(){
        // Removing the handlers first keeps each handler attached once, since both init and
        // OnEnable call this method.
        UnregisterEvents ();
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RDidReward;
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RDidOpen;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RDidClose;

        IronSourceEvents.onInterstitialAdReadyEvent += OnInterstisialsLoaded;
        IronSourceEvents.onInterstitialAdOpenedEvent += OnInterstisialsOpen;
        IronSourceEvents.onInterstitialAdClosedEvent += OnInterstisialsClosed;

        Debug.LogWarning ("ADS: REGISTERED EVENTS");
    }

    private void UnregisterEvents(){
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RDidReward;
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RDidOpen;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RDidClose;

        IronSourceEvents.onInterstitialAdReadyEvent -= OnInterstisialsLoaded;
        IronSourceEvents.onInterstitialAdOpenedEvent -= OnInterstisialsOpen;
        IronSourceEvents.onInterstitialAdClosedEvent -= OnInterstisialsClosed;

        Debug.LogWarning ("ADS: UNREGISTERED EVENTS");
    }

    System.Action _actionOnInterstitialComplete;
    /// <summary>
    /// Returns false without showing when no ad is ready. On success it mutes music, requests the
    /// next interstitial right away, and keeps the callback until OnInterstisialsClosed runs it.
    /// </summary>
    public bool ShowInterstitial(System.Action actionOnInterstitialComplete){
        Debug.Log ("Ads: SHOW INTERSTITIAL");
        if (canShowInterstitial) {
            MGSoundManager.instance.ChangeMusicVolume (0f);
            IronSource.Agent.showInterstitial ();
            IronSource.Agent.loadInterstitial ();
            _actionOnInterstitialComplete = actionOnInterstitialComplete;
            return true;
        }
        return false;
    }

    public void ShowRewardVideo(){
        Debug.Log ("Ads: SHOW REWARD VIDEO " + canShowRewardVideo);
        IronSource.Agent.showRewardedVideo();
    }

	private void OnApplicationPause(bool isPaused) {
		IronSource.Agent.onApplicationPause(isPaused);
	}

    public delegate void RewardAdFinished ();
    public event RewardAdFinished OnRewardAdFinished;

    public void RDidClose(){
        Debug.LogWarning ("IronSource: Reward Ad CLOSED");
        OnRewardAdFinished ();
    }

    public delegate void RewardAdOpened ();
    public event RewardAdOpened OnRewardAdOpened;

    public void RDidOpen(){
        Debug.LogWarning ("IronSource: Reward Ad OPENED");
        OnRewardAdOpened ();
    }

    public delegate void RewardAdRewarded ();
    public event RewardAdRewarded OnRewardAdRewarded;

    public void RDidReward(IronSourcePlacement obj){
        Debug.LogWarning ("IronSource: Reward Ad REWARDED - "+obj.getPlacementName());
        OnRewardAdRewarded ();
    }


    public void OnInterstisialsLoaded(){
        Debug.LogWarning ("AdMob: OnInterstisialsLoaded");
    }

    public void OnInterstisialsOpen(){
        Debug.LogWarning ("AdMob: OnInterstisialsOpen");
    }

    /// <summary>
    /// Music returns to full volume only when the stored musicOn setting (default 1) is above zero.
    /// The pending callback is cleared after running, so it fires once per shown ad.
    /// </summary>
    public void OnInterstisialsClosed(){
        Debug.LogWarning ("AdMob: OnInterstisialsClosed");

        if (MGLocalStorage.getInt ("musicOn", 1) > 0) {
            MGSoundManager.instance.ChangeMusicVolume (1f);
        }

        if (_actionOnInterstitialComplete != null) {
            _actionOnInterstitialComplete ();
            _actionOnInterstitialComplete = null;
        }
    }

    /// <summary>
    /// Restarts the SDK whenever no rewarded video is available.
    /// </summary>
    public void CheckIfOnline(){
        if (!IronSource.Agent.isRewardedVideoAvailable()) {
            StartAdvertisers ();
        }
    }
}
