// Stand-in for the IronSource ads SDK (IronSource.Agent, IronSourceEvents, IronSourcePlacement).
// No ad network is reached and no ad is ever ready, so showing one does nothing and no event is
// raised. Only a test may set AdReady; an ad shown then opens and closes, raising the SDK's events
// on the next frame as the SDK delivers them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourcePlacement
{
    private readonly string _name;

    public IronSourcePlacement(string name)
    {
        _name = name;
    }

    public string getPlacementName()
    {
        return _name;
    }
}

public class IronSource
{
    // Off: no ad is ready. Only the tests turn it on.
    public static bool AdReady = false;

    private static readonly IronSource _agent = new IronSource();

    public static IronSource Agent { get { return _agent; } }

    public void init(string appKey) { }
    public void validateIntegration() { }
    public void onApplicationPause(bool isPaused) { }

    public bool isRewardedVideoAvailable()
    {
        return AdReady;
    }

    public void showRewardedVideo()
    {
        if (!AdReady) { return; }
        IronSourceEvents.Raise(IronSourceEvents.RewardedVideoAdOpened);
        IronSourceEvents.Raise(() => IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo")));
        IronSourceEvents.Raise(IronSourceEvents.RewardedVideoAdClosed);
    }

    public bool isInterstitialReady()
    {
        return AdReady;
    }

    public void loadInterstitial()
    {
        if (!AdReady) { return; }
        IronSourceEvents.Raise(IronSourceEvents.InterstitialAdReady);
    }

    public void showInterstitial()
    {
        if (!AdReady) { return; }
        IronSourceEvents.Raise(IronSourceEvents.InterstitialAdOpened);
        IronSourceEvents.Raise(IronSourceEvents.InterstitialAdClosed);
    }
}

public class IronSourceEvents : MonoBehaviour
{
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    private static readonly Queue<Action> _pending = new Queue<Action>();
    private static IronSourceEvents _dispatcher;

    // Events are queued and raised by a hidden object on the next frame, not inside the call.
    internal static void Raise(Action raise)
    {
        if (_dispatcher == null)
        {
            GameObject go = new GameObject("IronSourceEvents");
            DontDestroyOnLoad(go);
            _dispatcher = go.AddComponent<IronSourceEvents>();
        }
        _pending.Enqueue(raise);
    }

    void Update()
    {
        int count = _pending.Count;
        for (int i = 0; i < count; i++)
        {
            _pending.Dequeue()();
        }
    }

    internal static void RewardedVideoAdRewarded(IronSourcePlacement placement) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement); }
    internal static void RewardedVideoAdOpened() { if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent(); }
    internal static void RewardedVideoAdClosed() { if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent(); }
    internal static void InterstitialAdReady() { if (onInterstitialAdReadyEvent != null) onInterstitialAdReadyEvent(); }
    internal static void InterstitialAdOpened() { if (onInterstitialAdOpenedEvent != null) onInterstitialAdOpenedEvent(); }
    internal static void InterstitialAdClosed() { if (onInterstitialAdClosedEvent != null) onInterstitialAdClosedEvent(); }
}
