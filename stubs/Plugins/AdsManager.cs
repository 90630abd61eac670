// Stand-in for the ad network plug-in (banners, interstitials, rewarded videos, analytics events).
// Each call prints what the ad network would be asked; a rewarded video is ready (unless the setting
// ADS_NO_REWARDED_VIDEO is 1) and finishes at once with Completed.
using System.Collections.Generic;
using UnityEngine;

public enum RewardType { GrantAccess, Coins, Continue }

public enum RewardVideoResults { Completed, Skipped, Failed }

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public delegate void OnRewardedVideo(RewardVideoResults result, RewardType type, int value);
    public event OnRewardedVideo OnRewardedVideoCallBack;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);
    }

    static void Ask(string what) => Debug.Log("Ads: " + what);

    public void HideBanner() => Ask("HideBanner");
    public void OnLoading() => Ask("OnLoading");
    public void SetEvent(string name) => Ask("event " + name);
    public void SetEventWithParam(string name, Dictionary<string, object> values)
    {
        var parts = new List<string>();
        foreach (var kv in values) parts.Add(kv.Key + kv.Value);
        Ask("event " + name + " " + string.Join(", ", parts));
    }
    public void OnGameComplete() => Ask("OnGameComplete");
    public void OnGamePause() => Ask("OnGamePause");
    public void OnGameFail() => Ask("OnGameFail");
    public void OnReplayButton() => Ask("OnReplayButton");
    public void OnHomeButton() => Ask("OnHomeButton");
    public void ShowRateUsPopUp() => Ask("ShowRateUsPopUp");
    public void ShowRemoveAdsPopUp() => Ask("ShowRemoveAdsPopUp");
    public void ShowUnitySkippable() => Ask("ShowUnitySkippable");
    public void ShowChartBoost_Interstitial() => Ask("ShowChartBoost_Interstitial");
    public void ShowAdmobInterstetials() => Ask("ShowAdmobInterstetials");
    public bool hasUnityAds_RewardedVideo() => System.Environment.GetEnvironmentVariable("ADS_NO_REWARDED_VIDEO") != "1";
    public void ShowUnityAds_RewardedVideo(RewardType type, int value)
    {
        Ask("ShowUnityAds_RewardedVideo " + type);
        OnRewardedVideoCallBack?.Invoke(RewardVideoResults.Completed, type, value);
    }
}
