// Stand-in for the MoPub ads plugin (MoPub, MoPubManager, MoPubAdPosition): no ad is fetched or drawn.
// It keeps which banners are created and shown; creating a banner raises onAdLoadedEvent, as a
// banner that has loaded does.
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps lists of created and shown banner ad unit IDs; no ad is fetched.
/// </summary>
public enum MoPubAdPosition { TopCenter }

public static class MoPub
{
    public static List<string> createdBanners = new List<string>();
    public static List<string> shownBanners = new List<string>();

    public static void loadBannerPluginsForAdUnits(string[] adUnitIds) { }

    public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds) { }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        if (!createdBanners.Contains(adUnitId)) createdBanners.Add(adUnitId);
        showBanner(adUnitId, true);
        // Raised at once with a fixed height of 50, unlike MoPub, which raises it after an ad
        // loads.
        MoPubManager.RaiseAdLoaded(50f);
    }

    public static void showBanner(string adUnitId, bool shouldShow)
    {
        shownBanners.Remove(adUnitId);
        if (shouldShow && createdBanners.Contains(adUnitId)) shownBanners.Add(adUnitId);
    }

    public static void destroyBanner(string adUnitId)
    {
        createdBanners.Remove(adUnitId);
        shownBanners.Remove(adUnitId);
    }
}

public static class MoPubManager
{
    public static event Action<float> onAdLoadedEvent;
    public static event Action<string> onAdFailedEvent;
    public static event Action<string> onAdClickedEvent;
    public static event Action<string> onAdExpandedEvent;
    public static event Action<string> onAdCollapsedEvent;
    public static event Action<string> onInterstitialLoadedEvent;
    public static event Action<string> onInterstitialFailedEvent;
    public static event Action<string> onInterstitialShownEvent;
    public static event Action<string> onInterstitialClickedEvent;
    public static event Action<string> onInterstitialDismissedEvent;
    public static event Action<string> onInterstitialExpiredEvent;

    internal static void RaiseAdLoaded(float height) { onAdLoadedEvent?.Invoke(height); }
}
