/// <summary>
/// Ads the game triggers at its own moments, apart from the rewarded ones.
/// </summary>
public class CustomEventController
{
    /// <summary>
    /// Loads the plain YouAppi interstitial, which YouappiWrapper shows as soon as it has loaded.
    /// </summary>
    public static void TriggerCustomAds()
    {
        YouappiWrapper.interstitialAd.load();
    }
}
