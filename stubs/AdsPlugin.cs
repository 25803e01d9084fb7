// Stand-in for the ad mediation service (AdsPlugin, AdMobAds, MediationSettings, AdPosition): a plain
// stand-in with no ad network. It logs banner, interstitial and rectangle calls. A rewarded video is
// available once requested; showing it completes at once, raising onCompleteRewardedVideo, and uses
// it up.
using System;
using UnityEngine;

public class AdMobAds
{
}

public static class MediationSettings
{
    public static string interOnGpEndAdUnitId = "inter-gameplay-end";
    public static string interOnSelectionAdUnitId = "inter-selection";
    public static string rewardedAdUnitId = "rewarded";
}

public class AdsPlugin
{
    public static readonly AdsPlugin Instance = new AdsPlugin();

    public Action onCompleteRewardedVideo;

    /// <summary>Whether a requested rewarded video is loaded (a test may empty it: no fill).</summary>
    internal bool rewardedLoaded;

    public void showBannerAd()
    {
        Debug.Log("Ads: banner shown");
    }

    public void requestInterstitialAd(string adUnitId)
    {
        Debug.Log("Ads: interstitial requested " + adUnitId);
    }

    public void showInterstitialAd(string adUnitId)
    {
        Debug.Log("Ads: interstitial shown " + adUnitId);
    }

    public void requestRewardedVideo(string adUnitId)
    {
        rewardedLoaded = true;
        Debug.Log("Ads: rewarded video requested " + adUnitId);
    }

    public bool rewardedAvailable()
    {
        return rewardedLoaded;
    }

    public void showRewardedVideo()
    {
        if (!rewardedLoaded)
        {
            Debug.Log("Ads: no rewarded video loaded");
            return;
        }
        rewardedLoaded = false;
        Debug.Log("Ads: rewarded video watched");
        if (onCompleteRewardedVideo != null)
        {
            onCompleteRewardedVideo();
        }
    }

    public void requestRectangleAd(GoogleMobileAds.Api.AdPosition position)
    {
        Debug.Log("Ads: rectangle shown " + position);
    }

    public void destroyRectangleAd()
    {
        Debug.Log("Ads: rectangle destroyed");
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        BottomRight
    }
}
