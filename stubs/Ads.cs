// Stand-in for the ad service. It shows nothing: interstitials and banners are printed and
// counted, and none is shown once the "RemoveAds" pref is "true". It has no rewarded video unless
// a test's own call loads one (LoadRewardedVideo); showing one with none loaded calls back Failed.
// No purchase is ever made, so OnItemPurchased is never raised.
using System;
using UnityEngine;

public enum RewardType { unlockAll, t_red, t_green, RemoveAds, energy }

public enum RewardVideoResults { Finished, Skipped, Failed }

public class AdsManager : MonoBehaviour
{
    static AdsManager _instance;

    public int interstitialsShown;
    public bool bannerShowing;
    bool rewardedVideoLoaded;

    public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;
    public event Action<bool, string> OnItemPurchased;

    /// <summary>The AdsManager in the scene, or null.</summary>
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
            }
            return _instance;
        }
    }

    static bool AdsRemoved()
    {
        return PlayerPrefs.GetString("RemoveAds") == "true";
    }

    public void ShowInterstitial()
    {
        if (AdsRemoved()) return;
        interstitialsShown++;
        print("(ad: interstitial)");
    }

    public void ShowUnityMenuBanner()
    {
        if (AdsRemoved()) return;
        bannerShowing = true;
        print("(ad: banner)");
    }

    public void HideBanner()
    {
        if (AdsRemoved()) return;
        bannerShowing = false;
    }

    public bool HasRewardedVideo()
    {
        return rewardedVideoLoaded;
    }

    /// <summary>Test side only: makes one rewarded video available.</summary>
    public void LoadRewardedVideo()
    {
        rewardedVideoLoaded = true;
    }

    public void ShowRewardedVideo(RewardType rewardType, int valueOfReward)
    {
        RewardVideoResults result = rewardedVideoLoaded ? RewardVideoResults.Finished : RewardVideoResults.Failed;
        rewardedVideoLoaded = false;
        if (OnRewardedVideoCallBack != null)
        {
            OnRewardedVideoCallBack(result, rewardType, valueOfReward);
        }
    }
}
