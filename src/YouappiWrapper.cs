/*
 * Unity component that initializes the YouAppi SDK when the scene starts and creates three ad
 * units: interstitial, interstitial video and rewarded video. It logs every SDK event on those
 * units to an on-screen debug Text. Static ready flags track whether each unit has a loaded ad:
 * load success sets them, and failures or the end of playback clear them. The two video units are
 * loaded at the end of Start and load again after playback. The rewarded unit also notifies
 * EventManager when it becomes ready and when a reward is granted.
 */
using UnityEngine;
using YouAPPiSDK.Api;
using UnityEngine.UI;

public class YouappiWrapper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened instance of this component.
    /// </summary>
    public static YouappiWrapper Instance;

    private const string accessToken = "YOUR_YOUAPPI_ACCESS_TOKEN";
    private string adsID = string.Empty;

    /// <summary>
    /// Must be assigned in the inspector, since Awake writes to it. Each handler appends to it, so
    /// the text grows until ClearText empties it.
    /// </summary>
    public Text _tDebug;

#pragma warning disable CS0067
    /// <summary>
    /// Static, so all instances share these objects and each run of Start replaces them.
    /// </summary>
    public static YouAppi youAppi;
    public static YAInterstitialAd interstitialAd;
    public static YAInterstitialVideoAd interstitialVideoAd;
    public static YARewardedVideoAd rewardedVideoAd;

    /// <summary>
    /// Public static flags. Each is set true only in its unit's LoadSuccess handler and set false
    /// on load failure, show failure or the end of playback.
    /// </summary>
    public static bool _youappiRewardedAdsReady = false;
    public static bool _youappiInterstitialAdsReady = false;
    public static bool _youappiInterstitialVideoAdsReady = false;

    private void Awake()
    {
        Instance = this;
        _tDebug.text = _tDebug.text + "Test";
    }

    public void ClearText()
    {
        _tDebug.text = "";
    }

    
    /// <summary>
    /// Runs after Awake, so Instance and _tDebug are already set. The SDK is initialized before the
    /// consent flags are set and the units are created. All handlers are attached before the loads
    /// at the end, so no load result is missed.
    /// </summary>
    private void Start()
    {

        youAppi = new YouAppi();
        youAppi.initialize(accessToken, false);
        adsID = "Gambir Kolak Express";

        // These are set after initialize and logged right away, so the log shows the values this
        // method assigned.
        youAppi.userConsent = true;
        youAppi.ageRestrictedUser = true;

        _tDebug.text = _tDebug.text + "## isInitialized: " + youAppi.isInitialized + "\n";
        _tDebug.text = _tDebug.text + "## User Consent: " + youAppi.userConsent + "\n";
        _tDebug.text = _tDebug.text + "## Age Restricted User: " + youAppi.ageRestrictedUser + "\n";

        // Each factory takes a unit name string. The returned objects are kept in statics so the
        // show methods can reach them.
        interstitialAd = youAppi.interstitialAd("Interstitial Kolak Express Ramadhan");
        interstitialVideoAd = youAppi.interstitialVideo("Interstitial_video_Kolak_Express_Ramadhan");
        rewardedVideoAd = youAppi.rewardedVideo("RewardedAds_Kolak_Express_Ramadhan");



        // A loaded interstitial is shown at once, without waiting for a show call. Its ready flag
        // is true only from here until that show ends or fails.
        interstitialAd.LoadSuccess += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Interstitial ad loaded successfully " + "\n"; _youappiInterstitialAdsReady = true;
            interstitialAd.show();
        };

        interstitialAd.LoadFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
        {
            _youappiInterstitialAdsReady = false;
            
            _tDebug.text = _tDebug.text + "## Failed loading interstitial ad for reason: " + AdUnitEventArg._errorCode + " with error message: " + AdUnitEventArg._errorMessage;

        };

        interstitialAd.AdStarted += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Started playing interstitial ad " + "\n";
        };

        interstitialAd.AdEnded += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _youappiInterstitialAdsReady = false;
            _tDebug.text = _tDebug.text + "## Finished playing interstitial ad " + "\n";
        };

        interstitialAd.CardShow += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## CardShow interstitial ad " + "\n";
        };

        interstitialAd.CardClose += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## CardClose interstitial ad " + "\n";
        };

        interstitialAd.ShowFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
        {
            _youappiInterstitialAdsReady = false;
            _tDebug.text = _tDebug.text + "## ShowFailure interstitial ad " + "\n";
        };

        interstitialAd.AdClick += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
           
            _tDebug.text = _tDebug.text + "## AdClick interstitial ad " + "\n";
        };

        // Unlike the interstitial, this unit is not shown on load. It waits for
        // showYouAppiInterstitialVideoAd.
        interstitialVideoAd.LoadSuccess += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Interstitial video loaded successfully " + "\n"; 
            _youappiInterstitialVideoAdsReady = true;
        };

        interstitialVideoAd.LoadFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
       {
           _youappiInterstitialVideoAdsReady = false;
           
           _tDebug.text = _tDebug.text + "## Failed loading interstitial video for reason: " + AdUnitEventArg._errorCode + " with error message: " + AdUnitEventArg._errorMessage;

       };

        interstitialVideoAd.AdStarted += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Started playing interstitial video " + "\n";
        };

        // Clears the flag and starts the next load, so LoadSuccess sets the flag true again once a
        // new ad arrives.
        interstitialVideoAd.AdEnded += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _youappiInterstitialVideoAdsReady = false;
            interstitialVideoAd.load();
            _tDebug.text = _tDebug.text + "## Finished playing interstitial video " + "\n";
        };

        interstitialVideoAd.VideoStart += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## VideoStart playing interstitial video " + "\n";
        };

        // Also clears the flag, but the reload is left to AdEnded.
        interstitialVideoAd.VideoEnd += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _youappiInterstitialVideoAdsReady = false;
            _tDebug.text = _tDebug.text + "## VideoEnd playing interstitial video " + "\n";
        };


        interstitialVideoAd.CardShow += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "##CardShow interstitial video " + "\n";
        };

        interstitialVideoAd.CardClose += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## CardClose interstitial video " + "\n";
        };

        interstitialVideoAd.ShowFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
        {
            _youappiInterstitialVideoAdsReady = false;
            _tDebug.text = _tDebug.text + "## ShowFailure interstitial video " + "\n";
        };

        interstitialVideoAd.AdClick += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            
            _tDebug.text = _tDebug.text + "## AdClick interstitial video " + "\n";
        };

        // The flag is set before EventManager is notified, so listeners already see it as true.
        rewardedVideoAd.LoadSuccess += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Rewarded video loaded successfully " + "\n";
            _youappiRewardedAdsReady = true;
            EventManager.YouAppiRewardedAdsReadyMethod();
        };

        rewardedVideoAd.LoadFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
        {
            _youappiRewardedAdsReady = false;
            
            _tDebug.text = _tDebug.text + "## Failed loading rewarded video for reason: " + AdUnitEventArg._errorCode + " with error message: " + AdUnitEventArg._errorMessage;

        };

        rewardedVideoAd.AdStarted += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Started playing rewarded video " + "\n";
        };

        rewardedVideoAd.AdEnded += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Finished playing rewarded video " + "\n";
        };

        // Passes AdMobController.Instance._rewardedAds on to EventManager, so this handler needs
        // AdMobController.Instance to be set when the reward fires.
        rewardedVideoAd.Rewarded += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## Reward event was called " + "\n";
            EventManager.YouAppiRewardedAdsFinishMethod(AdMobController.Instance._rewardedAds);
        };

        rewardedVideoAd.VideoStart += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## VideoStart playing rewarded video " + "\n";
        };

        // The rewarded unit reloads here on VideoEnd, whereas the interstitial video reloads on
        // AdEnded. The flag is cleared first, so a show request made before the new load succeeds
        // starts a load instead.
        rewardedVideoAd.VideoEnd += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## VideoEnd playing rewarded video " + "\n";
            _youappiRewardedAdsReady = false;
            rewardedVideoAd.load();
        };


        rewardedVideoAd.CardShow += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## CardShow rewarded video " + "\n";
        };

        rewardedVideoAd.CardClose += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## CardClose rewarded video " + "\n";
        };

        rewardedVideoAd.ShowFailure += (object sender, YouAPPiSDK.Api.ErrorEventArgs AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## ShowFailure rewarded video " + "\n";
            _youappiRewardedAdsReady = false;
        };

        rewardedVideoAd.AdClick += (object sender, AdUnitEventArg AdUnitEventArg) =>
        {
            _tDebug.text = _tDebug.text + "## AdClick rewarded video " + "\n";
        };

        // Only the two video units are loaded in this method. The interstitial unit gets no load
        // call here.
        interstitialVideoAd.load();
        rewardedVideoAd.load();
    }

    /// <summary>
    /// Calls show without checking _youappiInterstitialAdsReady. Whether an ad is available is left
    /// to the SDK and its ShowFailure event.
    /// </summary>
    public void showYouAppiInterstitialAd()
    {
        _tDebug.text = _tDebug.text + "## Loading interstitial ad " + "\n";
        interstitialAd.show();
    }

    /// <summary>
    /// Like the interstitial method, this calls show without checking the ready flag.
    /// </summary>
    public void showYouAppiInterstitialVideoAd()
    {
        _tDebug.text = _tDebug.text + "## Loading interstitial video " + "\n";
        interstitialVideoAd.show();
    }

    /// <summary>
    /// Only this show method checks its flag. If no ad is ready, it starts a load, and the caller
    /// must try again after LoadSuccess, which also notifies EventManager.
    /// </summary>
    public void showYouAppiRewardedVideoAd()
    {
        if (_youappiRewardedAdsReady)
        {
            rewardedVideoAd.show();
        }
        else
        {
            rewardedVideoAd.load();
        }
    }


}
