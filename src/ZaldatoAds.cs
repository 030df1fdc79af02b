/*
 * Bridges the game to a native Android ad controller. InitPlugin creates the Java controller and
 * starts interstitial and rewarded loading on three networks, and the show methods pass requests
 * on to it. The on... handlers are invoked from outside this class; they record per-network ready
 * flags and relay events to the game's Action fields. The int given to a show call is stored and
 * echoed back in close, reward and skip events. InitPlugin must run before any show call, since
 * until then the show methods silently do nothing.
 */
using UnityEngine;

public class ZaldatoAds : MonoBehaviour
{
    AndroidJavaObject currentActivity;
    AndroidJavaClass UnityPlayer;
    AndroidJavaObject context;
    /// <summary>
    /// Null until InitPlugin runs; showInterstitial and showVideo test it so that calls made too
    /// early are dropped instead of throwing.
    /// </summary>
    AndroidJavaObject adsController;
    public static ZaldatoAds instance;
    public static class AD_TYPE { public const int INTERSTITIAL = 0; }

    /// <summary>
    /// Set by showInterstitial and passed back unchanged in onInterClosed, so the game can tell
    /// which request a close belongs to, e.g. showInterstitial(2) later yields onInterClosed(2).
    /// </summary>
    int interType;
    public System.Action onInterLoaded;
    public System.Action onInterLoadFalse;
    public System.Action<int> onInterClosed;


    /// <summary>
    /// Set by showVideo and echoed in onVideoRewarded, onVideoSkip and onVideoClosed, e.g.
    /// showVideo(3) makes a reward arrive as onVideoRewarded(3).
    /// </summary>
    int videoType;
    public System.Action onVideoLoaded;
    public System.Action onVideoLoadFalse;
    public System.Action<int> onVideoRewarded;
    public System.Action<int> onVideoClosed;
    public System.Action<int> onVideoSkip;

    /// <summary>
    /// Per-network readiness flags: set on load, cleared on load failure or close, and ORed
    /// together by isInterLoaded and isVideoLoaded.
    /// </summary>
    bool isFanInterloaded = false;
    bool isFanVideoLoaded = false;

    bool isUnityInterLoaded = false;
    bool isUnityVideoLoaded = false;

    bool isAdmobInterLoaded = false;
    bool isAdmobVideoLoaded = false;

    /// <summary>
    /// Whether the current rewarded video paid out: cleared on load and load failure, set on
    /// reward, and read on close to decide whether the view counts as skipped.
    /// </summary>
    bool isFanComplete = false;
    bool isUnityComplete = false;
    bool isAdmobComplete = false;

    private ZaldatoAds()
    {
    }
    /// <summary>
    /// Returns the instance recorded by Awake. When none exists yet, one is added here on an object
    /// under the same name that MGSoundManager gives it, so the native side's messages reach it.
    /// </summary>
    public static ZaldatoAds getInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("QnNinhDz").AddComponent<ZaldatoAds>();
        }
        return instance;
    }

    /// <summary>
    /// Takes the current activity from UnityPlayer, builds the Java AdsController and starts each
    /// network's loading. AndroidJavaClass needs the Java runtime, so this works only in an Android
    /// player.
    /// </summary>
    public void InitPlugin()
    {
        UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");


        adsController = new AndroidJavaObject("com.fentador.pluginads.controller.AdsController");

        // initAds receives the activity and every network's IDs before any of the network-specific
        // init calls below.
        adsController.Call("initAds", currentActivity, "YOUR_FAN_INTERSTITIAL_PLACEMENT_ID", "YOUR_FAN_REWARDED_PLACEMENT_ID", "YOUR_UNITY_GAME_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "YOUR_ADMOB_REWARDED_UNIT_ID");



        adsController.Call("initInterFAN");
        adsController.Call("initVideoFAN");


        //Unity ads
        adsController.Call("initUnityAds");


        //Admob ads
        adsController.Call("initInterAdmob");
        adsController.Call("initVideoAdmob");
    }




    #region fan video
    /// <summary>
    /// The game is notified before the FAN flag is set, so isInterLoaded called inside
    /// onInterLoaded still sees the previous FAN state.
    /// </summary>
    public void onFanInterLoaded()
    {
        Debug.Log("NINHUNITY-----onFanInterLoaded");
        if (onInterLoaded != null)
        {
            onInterLoaded();
        }
        this.isFanInterloaded = true;
    }

    public void onFanInterLoadFalse()
    {
        Debug.Log("NINHUNITY-----onFanInterLoadFalse");
        if (onInterLoadFalse != null)
        {
            onInterLoadFalse();
        }
        this.isFanInterloaded = false;
    }
    public void onFanInterClose()
    {
        Debug.Log("NINHUNITY-----onFanInterClose");
        if (onInterClosed != null)
        {
            onInterClosed(interType);
        }
        this.isFanInterloaded = false;
    }
    /// <summary>
    /// Clearing isFanComplete on each load keeps a reward from an earlier video from marking the
    /// next one as completed.
    /// </summary>
    public void onFanVideoLoaded()
    {
        Debug.Log("NINHUNITY-----onFanVideoLoaded");
        this.isFanComplete = false;
        if (onVideoLoaded != null)
        {
            onVideoLoaded();
        }
        this.isFanVideoLoaded = true;
    }

    public void onFanVideoRewarded()
    {
        Debug.Log("NINHUNITY-----onFanVideoRewarded");
        this.isFanComplete = true;
        if (onVideoRewarded != null)
        {
            onVideoRewarded(videoType);
        }
    }

    /// <summary>
    /// Trace: load sets complete false, the user closes early, so onVideoSkip(videoType) fires and
    /// then onVideoClosed(videoType); after a reward only onVideoClosed fires.
    /// </summary>
    public void onFanVideoClosed()
    {
        Debug.Log("NINHUNITY-----onFanVideoClosed");
        this.isFanVideoLoaded = false;
        if (!this.isFanComplete && onVideoSkip != null)
        {
            this.isFanComplete = false;
            onVideoSkip(videoType);
        }
        if (onVideoClosed != null)
        {
            onVideoClosed(videoType);
        }
    }

    public void onFanVideoLoadFalse()
    {
        Debug.Log("NINHUNITY-----onFanVideoLoadFalse");
        this.isFanComplete = false;
        this.isFanVideoLoaded = false;
        if (onVideoLoadFalse != null)
        {
            onVideoLoadFalse();
        }
    }
    #endregion




    #region unity Ads
    /// <summary>
    /// The Unity and AdMob handlers follow the FAN pattern but set their flag before notifying, so
    /// isInterLoaded is already true inside onInterLoaded.
    /// </summary>
    public void onUnityInterLoaded()
    {
        Debug.Log("NINHUNITY-----onUnityInterLoaded");
        isUnityInterLoaded = true;
        if (onInterLoaded != null)
        {
            onInterLoaded();
        }
    }

    public void onUnityInterLoadFalse()
    {
        Debug.Log("NINHUNITY-----onUnityInterLoadFalse");
        isUnityInterLoaded = false;
        if (onInterLoadFalse != null)
        {
            onInterLoadFalse();
        }
    }

    public void onUnityInterClose()
    {
        Debug.Log("NINHUNITY-----onUnityInterClose");
        isUnityInterLoaded = false;
        if (onInterClosed != null)
        {
            onInterClosed(interType);
        }
    }

    public void onUnityVideoLoaded()
    {
        Debug.Log("NINHUNITY-----onUnityVideoLoaded");
        isUnityComplete = false;
        isUnityVideoLoaded = true;
        if (onVideoLoaded != null)
        {
            onVideoLoaded();
        }
    }

    public void onUnityVideoLoadFalse()
    {
        Debug.Log("NINHUNITY-----onUnityVideoLoadFalse");
        isUnityComplete = false;
        isUnityVideoLoaded = false;
        if (onVideoLoadFalse != null)
        {
            onVideoLoadFalse();
        }
    }

    /// <summary>
    /// Setting isUnityComplete here is what stops onUnityVideoClose from reporting a skip.
    /// </summary>
    public void onUnityVideoReward()
    {
        Debug.Log("NINHUNITY-----onUnityVideoReward");
        isUnityComplete = true;
        if (onVideoRewarded != null)
        {
            onVideoRewarded(videoType);
        }
    }

    /// <summary>
    /// A skip is reported only when no reward arrived between load and close, and only if
    /// onVideoSkip has a subscriber; onVideoClosed follows in every case.
    /// </summary>
    public void onUnityVideoClose()
    {
        Debug.Log("NINHUNITY-----onUnityVideoClose");
        isUnityVideoLoaded = false;
        if (!isUnityComplete && onVideoSkip != null)
        {
            isUnityComplete = false;
            onVideoSkip(videoType);
        }
        if (onVideoClosed != null)
        {
            onVideoClosed(videoType);
        }
    }
    #endregion




    #region Admob Ads
    public void onAdmobInterLoaded()
    {
        Debug.Log("NINHUNITY-----onAdmobInterLoaded");
        isAdmobInterLoaded = true;
        if (onInterLoaded != null)
        {
            onInterLoaded();
        }
    }

    public void onAdmobInterClosed()
    {
        Debug.Log("NINHUNITY-----onAdmobInterClosed");
        isAdmobInterLoaded = false;
        if (onInterClosed != null)
        {
            onInterClosed(interType);
        }
    }

    public void onAdmobInterLoadFalse()
    {
        Debug.Log("NINHUNITY-----onAdmobInterLoadFalse");
        this.isAdmobInterLoaded = false;
        if (onInterLoadFalse != null)
        {
            onInterLoadFalse();
        }
    }

    public void onAdmobVideoLoaded()
    {
        Debug.Log("NINHUNITY-----onAdmobVideoLoaded");
        this.isAdmobComplete = false;
        this.isAdmobVideoLoaded = true;
        if (onVideoLoaded != null)
        {
            onVideoLoaded();
        }
    }

    public void onAdmobVideoRewarded()
    {
        Debug.Log("NINHUNITY-----onAdmobVideoRewarded");
        this.isAdmobComplete = true;
        if (onVideoRewarded != null)
        {
            onVideoRewarded(videoType);
        }
    }

    /// <summary>
    /// Same skip-then-close order as the other networks, driven by isAdmobComplete.
    /// </summary>
    public void onAdmobVideoClosed()
    {
        Debug.Log("NINHUNITY-----onAdmobVideoClosed");
        this.isAdmobVideoLoaded = false;
        if (!this.isAdmobComplete && onVideoSkip != null)
        {
            this.isAdmobComplete = false;
            onVideoSkip(videoType);
        }
        if (onVideoClosed != null)
        {
            onVideoClosed(videoType);
        }
    }

    public void onAdmobVideoLoadFalse()
    {
        Debug.Log("NINHUNITY-----onAdmobVideoLoadFalse");
        this.isAdmobVideoLoaded = false;
        this.isAdmobComplete = false;
        if (onVideoLoadFalse != null)
        {
            onVideoLoadFalse();
        }
    }
    #endregion

    /// <summary>
    /// True when any network has an interstitial ready; e.g. FAN failed but AdMob loaded still
    /// gives true.
    /// </summary>
    public bool isInterLoaded()
    {
        return this.isAdmobInterLoaded || this.isFanInterloaded || this.isUnityInterLoaded;
    }

    /// <summary>
    /// Same OR across the three video flags; it says nothing about which network will actually
    /// play.
    /// </summary>
    public bool isVideoLoaded()
    {
        return this.isAdmobVideoLoaded || this.isFanVideoLoaded || this.isUnityVideoLoaded;
    }

    /// <summary>
    /// The type is stored before the null check, so the echo value changes even when nothing is
    /// shown. The ready flags are not consulted, so callers check isInterLoaded first if they need
    /// to.
    /// </summary>
    public void showInterstitial(int type)
    {
        Debug.Log("NINHUNITY-----showInterstitial");
        interType = type;
        if (adsController == null)
        {
            Debug.Log("NINHUNITY-----null");
            return;
        }
        adsController.Call("callShowInter");
    }

    /// <summary>
    /// Works like showInterstitial, without logging.
    /// </summary>
    public void showVideo(int type)
    {
        videoType = type;
        if (adsController == null)
        {
            return;
        }
        adsController.Call("callShowVideo");
    }
    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later copy destroys
    /// its own GameObject, so the callbacks and the state reach a single object.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
