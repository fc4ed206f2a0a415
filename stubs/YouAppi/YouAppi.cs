// Stand-in for the YouAppi ad SDK (not its code): an ad service stand-in. load() raises
// LoadSuccess; show() of a loaded unit raises AdStarted, VideoStart and VideoEnd for video units,
// Rewarded for rewarded units, then AdEnded. YAInterstitialVideoAd and YARewardedVideoAd are in src/.
using System;
using YouAPPiSDK.Common;

namespace YouAPPiSDK.Common
{
    public interface IYAInterstitialAdClient
    {
        event EventHandler<Api.AdUnitEventArg> LoadSuccess;
        event EventHandler<Api.ErrorEventArgs> LoadFailure;
        event EventHandler<Api.AdUnitEventArg> AdStarted;
        event EventHandler<Api.AdUnitEventArg> AdEnded;
        event EventHandler<Api.AdUnitEventArg> CardShow;
        event EventHandler<Api.AdUnitEventArg> CardClose;
        event EventHandler<Api.ErrorEventArgs> ShowFailure;
        event EventHandler<Api.AdUnitEventArg> AdClick;
        void load();
        void show();
    }

    public interface IYAInterstitialVideoAdClient : IYAInterstitialAdClient
    {
        event EventHandler<Api.AdUnitEventArg> VideoStart;
        event EventHandler<Api.AdUnitEventArg> VideoEnd;
        event EventHandler<Api.VideoSkipEventArgs> VideoSkipped;
    }

    public interface IYARewardedVideoAdClient : IYAInterstitialVideoAdClient
    {
        event EventHandler<Api.AdUnitEventArg> Rewarded;
    }
}

namespace YouAPPiSDK.Api
{
    public class AdUnitEventArg : EventArgs
    {
        public string _adUnitId;
    }

    public class ErrorEventArgs : EventArgs
    {
        public string _adUnitId;
        public int _errorCode;
        public string _errorMessage;
    }

    public class VideoSkipEventArgs : EventArgs
    {
        public string _adUnitId;
    }

    /// <summary>
    /// The plain interstitial unit; passes on its client's events.
    /// </summary>
    public class YAInterstitialAd
    {
        readonly IYAInterstitialAdClient _client;

        public YAInterstitialAd(IYAInterstitialAdClient adClient)
        {
            _client = adClient;
            adClient.LoadSuccess += (s, a) => LoadSuccess?.Invoke(s, a);
            adClient.LoadFailure += (s, a) => LoadFailure?.Invoke(s, a);
            adClient.AdStarted += (s, a) => AdStarted?.Invoke(s, a);
            adClient.AdEnded += (s, a) => AdEnded?.Invoke(s, a);
            adClient.CardShow += (s, a) => CardShow?.Invoke(s, a);
            adClient.CardClose += (s, a) => CardClose?.Invoke(s, a);
            adClient.ShowFailure += (s, a) => ShowFailure?.Invoke(s, a);
            adClient.AdClick += (s, a) => AdClick?.Invoke(s, a);
        }

        public event EventHandler<AdUnitEventArg> LoadSuccess;
        public event EventHandler<ErrorEventArgs> LoadFailure;
        public event EventHandler<AdUnitEventArg> AdStarted;
        public event EventHandler<AdUnitEventArg> AdEnded;
        public event EventHandler<AdUnitEventArg> CardShow;
        public event EventHandler<AdUnitEventArg> CardClose;
        public event EventHandler<ErrorEventArgs> ShowFailure;
        public event EventHandler<AdUnitEventArg> AdClick;

        public void load()
        {
            _client.load();
        }

        public void show()
        {
            _client.show();
        }
    }

    /// <summary>
    /// The SDK's entry point: makes the three kinds of ad unit.
    /// </summary>
    public class YouAppi
    {
        public bool isInitialized;
        public bool userConsent;
        public bool ageRestrictedUser;

        public void initialize(string accessToken, bool debug)
        {
            isInitialized = true;
        }

        public YAInterstitialAd interstitialAd(string adUnitId)
        {
            return new YAInterstitialAd(new AdClient(adUnitId, false, false));
        }

        public YAInterstitialVideoAd interstitialVideo(string adUnitId)
        {
            return new YAInterstitialVideoAd(new AdClient(adUnitId, true, false));
        }

        public YARewardedVideoAd rewardedVideo(string adUnitId)
        {
            return new YARewardedVideoAd(new AdClient(adUnitId, true, true));
        }
    }

    /// <summary>
    /// The client of one ad unit: the ad service stand-in.
    /// </summary>
    class AdClient : IYARewardedVideoAdClient
    {
        readonly string _adUnitId;
        readonly bool _video;
        readonly bool _rewarded;
        bool _loaded;

        public AdClient(string adUnitId, bool video, bool rewarded)
        {
            _adUnitId = adUnitId;
            _video = video;
            _rewarded = rewarded;
        }

        public event EventHandler<AdUnitEventArg> LoadSuccess;
        public event EventHandler<ErrorEventArgs> LoadFailure;
        public event EventHandler<AdUnitEventArg> AdStarted;
        public event EventHandler<AdUnitEventArg> AdEnded;
        public event EventHandler<AdUnitEventArg> CardShow;
        public event EventHandler<AdUnitEventArg> CardClose;
        public event EventHandler<ErrorEventArgs> ShowFailure;
        public event EventHandler<AdUnitEventArg> AdClick;
        public event EventHandler<AdUnitEventArg> VideoStart;
        public event EventHandler<AdUnitEventArg> VideoEnd;
        public event EventHandler<VideoSkipEventArgs> VideoSkipped;
        public event EventHandler<AdUnitEventArg> Rewarded;

        public void load()
        {
            _loaded = true;
            LoadSuccess?.Invoke(this, Arg());
        }

        public void show()
        {
            if (!_loaded)
            {
                ShowFailure?.Invoke(this, new ErrorEventArgs { _adUnitId = _adUnitId, _errorCode = 1, _errorMessage = "no ad loaded" });
                return;
            }
            _loaded = false;
            Console.WriteLine("youappi: show " + _adUnitId);
            AdStarted?.Invoke(this, Arg());
            if (_video)
            {
                VideoStart?.Invoke(this, Arg());
                VideoEnd?.Invoke(this, Arg());
            }
            if (_rewarded)
            {
                Rewarded?.Invoke(this, Arg());
            }
            AdEnded?.Invoke(this, Arg());
        }

        AdUnitEventArg Arg()
        {
            return new AdUnitEventArg { _adUnitId = _adUnitId };
        }
    }
}
