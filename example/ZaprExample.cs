/*
 * Runs a fixed sequence of calls against the ad and data plugins: four GameObjects are made, the
 * scene is started, then each plugin is added, configured, loaded and shown in turn, and the data
 * service is stopped last. A single ZaprExample instance serves as every listener, both for ad
 * events and for status reports, so the callbacks from every plugin end in Print and come out as
 * lines on the console in the order they arrive.
 */
using System;
using UnityEngine;

/// <summary>
/// The short example of the Zapr bridge: each plugin on its own GameObject, its options set, an ad
/// loaded and shown, and a listener that prints every callback.
/// </summary>
public class ZaprExample : IZaprInterstitialAdListener, IZaprVideoAdListener, IZaprRewardedVideoAdListener, IZaprAdStatusListener
{
    /// <summary>
    /// The calls run in a set order: opt out then back in, the interstitial loaded twice with one
    /// unit id before it is shown and destroyed, the video's first load made with a null id, and
    /// the rewarded ad shown once before any load.
    /// </summary>
    public static void Run()
    {
        GameObject data = new GameObject("ZaprData");
        GameObject interstitialObject = new GameObject("ZaprInterstitial");
        GameObject videoObject = new GameObject("ZaprVideo");
        GameObject rewardedObject = new GameObject("ZaprRewardedVideo");
        // The objects exist before StartScene is called, while their plugin components are added
        // only after it.
        Engine.StartScene();
        ZaprExample listener = new ZaprExample();

        ZaprDataSdkPlugin dataSdk = data.AddComponent<ZaprDataSdkPlugin>();
        dataSdk.enableDebug(true);
        dataSdk.enableRuntimePermissionRequest(true);
        dataSdk.setPrivacyPolicyPageUrl("https://studio.example/privacy");
        dataSdk.startZaprService();
        dataSdk.optOutOfZaprService();
        dataSdk.optInToZaprService();
        data.AddComponent<ZaprUiUtils>().updateUi();

        ZaprInterstitialAdPlugin interstitial = interstitialObject.AddComponent<ZaprInterstitialAdPlugin>();
        interstitial.setTestModeEnabled(true);
        interstitial.setUserInfo(25, "female");
        interstitial.setLogLevel("Debug");
        interstitial.setInterstitialAdBackgroundColor("#CC000000");
        interstitial.setAdStatusListener(listener);
        interstitial.loadInterstitialAd("interstitial-unit", listener);
        interstitial.loadInterstitialAd("interstitial-unit", listener);
        interstitial.showInterstitialAd();
        interstitial.destroy();

        ZaprVideoAdPlugin video = videoObject.AddComponent<ZaprVideoAdPlugin>();
        video.setPreCachingEnabled(false);
        video.enableVideoAdCloseButton(true);
        video.setAdStatusListener(listener);
        video.loadVideoAd(null, listener);
        video.loadVideoAd("video-unit", listener);
        video.showVideoAd();

        ZaprRewardedVideoAdPlugin rewarded = rewardedObject.AddComponent<ZaprRewardedVideoAdPlugin>();
        rewarded.setTestModeEnabled(true);
        rewarded.setAdStatusListener(listener);
        rewarded.showVideoAd();
        rewarded.loadVideoAd("rewarded-unit", listener);
        rewarded.showVideoAd();
        rewarded.destroy();

        // Runs last, after every ad has been requested and shown.
        dataSdk.killZaprService();
    }

    /// <summary>
    /// Every callback line starts with "listener: "; a double amount is turned into text by string
    /// concatenation, so its format follows the current culture.
    /// </summary>
    static void Print(string callback)
    {
        Console.WriteLine("listener: " + callback);
    }

    public void onInterstitialAdReady() { Print("interstitial ready"); }
    public void onInterstitialAdShown() { Print("interstitial shown"); }
    public void onInterstitialAdClicked() { Print("interstitial clicked"); }
    public void onInterstitialAdClosed() { Print("interstitial closed"); }
    public void onInterstitialAdError(string errorMessage) { Print("interstitial error " + errorMessage); }
    /// <summary>
    /// The response callbacks print the VAST text they receive, while the ready callbacks ignore
    /// it.
    /// </summary>
    public void onResponseReceived(string vastXml) { Print("video response " + vastXml); }
    public void onVideoAdReady(string vastXml) { Print("video ready"); }
    public void onVideoAdStarted() { Print("video started"); }
    public void onVideoAdClicked() { Print("video clicked"); }
    public void onVideoAdFinished() { Print("video finished"); }
    public void onVideoPlayerClosed() { Print("video closed"); }
    public void onVideoAdError(string errorMessage) { Print("video error " + errorMessage); }
    public void onRewardVideoResponseReceived(string vastXml) { Print("rewarded video response " + vastXml); }
    public void onRewardVideoReady(string vastXml) { Print("rewarded video ready"); }
    public void onRewardVideoStarted() { Print("rewarded video started"); }
    public void onRewardVideoClicked() { Print("rewarded video clicked"); }
    public void onRewardVideoFinished() { Print("rewarded video finished"); }
    public void onRewardVideoPlayerClosed() { Print("rewarded video closed"); }
    public void onRewardVideoError(string errorMessage) { Print("rewarded video error " + errorMessage); }
    public void onRewardVideoGratified(string reward, double amount) { Print("rewarded video gratified " + reward + " " + amount); }
    public void onAdAlreadyLoaded(string adUnitId) { Print("already loaded " + adUnitId); }
    public void onAdRequestBlocked(int errorCode, string errorMessage) { Print("request blocked " + errorCode + " " + errorMessage); }
}
