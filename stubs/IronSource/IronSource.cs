// Stand-in for the ironSource ads SDK (IronSource, IronSourceEvents, IronSourceAdUnits, IronSourceError,
// IronSourcePlacement): no ad is fetched or played. It keeps the SDK's state and raises its events:
// after init a rewarded video is available; showing it raises opened, rewarded and closed on a later
// frame, as the SDK's messages reach the game through its IronSourceEvents object; a loaded
// interstitial raises ready, and showing it raises opened and closed, at once. interstitialsShown
// counts the interstitials shown.
using System;
using System.Collections;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public string userId;
    public bool initialized;
    public bool interstitialLoaded;
    public int interstitialsShown;

    public void setUserId(string userId) { this.userId = userId; }

    public void init(string appKey, params string[] adUnits)
    {
        initialized = true;
        IronSourceEvents.RewardedVideoAvailabilityChanged(true);
    }

    public void reportAppStarted() { }

    public void validateIntegration() { }

    public void onApplicationPause(bool isPaused) { }

    public void loadInterstitial()
    {
        interstitialLoaded = true;
        IronSourceEvents.InterstitialReady();
    }

    public bool isInterstitialReady() { return interstitialLoaded; }

    public void showInterstitial()
    {
        interstitialLoaded = false;
        interstitialsShown++;
        IronSourceEvents.InterstitialShown();
    }

    public bool isRewardedVideoAvailable() { return initialized; }

    public void showRewardedVideo()
    {
        IronSourceEvents.RewardedVideoShown();
    }
}

public static class IronSourceAdUnits
{
    public static string REWARDED_VIDEO = "rewardedvideo";
    public static string INTERSTITIAL = "interstitial";
}

public class IronSourceError
{
    int code;
    string description;

    public int getCode() { return code; }

    public string getDescription() { return description; }
}

public class IronSourcePlacement { }

public class IronSourceEvents : MonoBehaviour
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    internal static void RewardedVideoAvailabilityChanged(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }

    internal static void RewardedVideoShown()
    {
        GameObject sdk = new GameObject("IronSourceEvents");
        DontDestroyOnLoad(sdk);
        sdk.AddComponent<IronSourceEvents>().StartCoroutine(RaiseRewardedVideoEvents(sdk, Time.frameCount));
    }

    static IEnumerator RaiseRewardedVideoEvents(GameObject sdk, int shownFrame)
    {
        while (Time.frameCount == shownFrame) yield return null;
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
        onRewardedVideoAdClosedEvent?.Invoke();
        Destroy(sdk);
    }

    internal static void InterstitialReady() { onInterstitialAdReadyEvent?.Invoke(); }

    internal static void InterstitialShown()
    {
        onInterstitialAdOpenedEvent?.Invoke();
        onInterstitialAdClosedEvent?.Invoke();
    }
}
