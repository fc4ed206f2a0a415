/*
 * Adds the client's Rewarded event to the interstitial video ad, whose constructor already relays
 * the video events.
 */
using System;
using YouAPPiSDK.Common;

namespace YouAPPiSDK.Api
{
    public class YARewardedVideoAd : YAInterstitialVideoAd
    {
        public YARewardedVideoAd(IYARewardedVideoAdClient adClient) : base(adClient)
        {
            adClient.Rewarded += (sender, args) => { if (this.Rewarded != null) Rewarded(sender, args); };
        }

        
        public event EventHandler<AdUnitEventArg> Rewarded;
    }
}
