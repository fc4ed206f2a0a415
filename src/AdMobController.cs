using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Chooses the ad network for each ad. A rewarded ad goes to YouAppi while its rewarded video is
/// loaded, and the reward then comes back through EventManager.YouAppiRewardedAdsFinish tagged with
/// _rewardedAds; otherwise it goes to Unity Ads, which answers through the callback.
/// </summary>
public class AdMobController : MonoBehaviour
{
    public static AdMobController Instance;
    public Text _tDebug;
    public REWARDEDADS_TYPE _rewardedAds;
    public string _unityAdsGameId = "YOUR_UNITY_ADS_GAME_ID";

    private const string RewardedPlacement = "rewardedVideo";
    private const string VideoPlacement = "video";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Advertisement.Initialize(_unityAdsGameId);
    }

    public bool isRewardedAdsReady()
    {
        return YouappiWrapper._youappiRewardedAdsReady || CheckIsUnityReady();
    }

    public bool CheckIsUnityReady()
    {
        return Advertisement.IsReady(RewardedPlacement);
    }

    /// <summary>
    /// The callback is only called by Unity Ads; a YouAppi reward arrives as an event instead.
    /// </summary>
    public void ShowRewardedAds(Action<ShowResult> callback)
    {
        if (YouappiWrapper._youappiRewardedAdsReady)
        {
            _tDebug.text = _tDebug.text + "## Rewarded ad on YouAppi for " + _rewardedAds + "\n";
            YouappiWrapper.Instance.showYouAppiRewardedVideoAd();
        }
        else
        {
            _tDebug.text = _tDebug.text + "## Rewarded ad on Unity Ads for " + _rewardedAds + "\n";
            Advertisement.Show(RewardedPlacement, new ShowOptions { resultCallback = callback });
        }
    }

    public bool isVideoAdsReady()
    {
        return Advertisement.IsReady(VideoPlacement);
    }

    public void ShowVideoAds(Action<ShowResult> callback)
    {
        Advertisement.Show(VideoPlacement, new ShowOptions { resultCallback = callback });
    }

    public void RequestInterstitial()
    {
        YouappiWrapper.interstitialVideoAd.load();
    }

    public void ShowInterstitial()
    {
        if (YouappiWrapper._youappiInterstitialVideoAdsReady)
        {
            YouappiWrapper.Instance.showYouAppiInterstitialVideoAd();
        }
    }
}
