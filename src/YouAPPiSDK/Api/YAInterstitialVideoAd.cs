/*
 * Wraps an interstitial video ad client and re-raises its VideoStart, VideoEnd and VideoSkipped
 * events from this object, so callers subscribe here and not on the client.
 */
using System;
using YouAPPiSDK.Common;

namespace YouAPPiSDK.Api
{
    public class YAInterstitialVideoAd : YAInterstitialAd
    {
        public YAInterstitialVideoAd(IYAInterstitialVideoAdClient adClient) : base(adClient)
        {
            // Each handler checks for subscribers when the client fires, so events with no
            // subscribers are dropped.
            adClient.VideoStart += (sender, args) => { if (this.VideoStart != null) VideoStart(sender, args); };
            adClient.VideoEnd += (sender, args) => { if (this.VideoEnd != null) VideoEnd(sender, args); };
            adClient.VideoSkipped += (sender, args) => { if (this.VideoSkipped != null) VideoSkipped(sender, args); };
        }
#pragma warning disable CS0067
        
        public event EventHandler<AdUnitEventArg> VideoStart;

        public event EventHandler<AdUnitEventArg> VideoEnd;

        public event EventHandler<VideoSkipEventArgs> VideoSkipped;
    }
}
