// Stand-in for the Zapr SDK's listener interfaces (not its code): the callbacks its plugins call.
public interface IZaprInterstitialAdListener
{
    void onInterstitialAdReady();
    void onInterstitialAdShown();
    void onInterstitialAdClicked();
    void onInterstitialAdClosed();
    void onInterstitialAdError(string errorMessage);
}

public interface IZaprVideoAdListener
{
    void onResponseReceived(string vastXml);
    void onVideoAdReady(string vastXml);
    void onVideoAdStarted();
    void onVideoAdClicked();
    void onVideoAdFinished();
    void onVideoPlayerClosed();
    void onVideoAdError(string errorMessage);
}

public interface IZaprRewardedVideoAdListener
{
    void onRewardVideoResponseReceived(string vastXml);
    void onRewardVideoReady(string vastXml);
    void onRewardVideoStarted();
    void onRewardVideoClicked();
    void onRewardVideoFinished();
    void onRewardVideoPlayerClosed();
    void onRewardVideoError(string errorMessage);
    void onRewardVideoGratified(string reward, double amount);
}

public interface IZaprAdStatusListener
{
    void onAdAlreadyLoaded(string adUnitId);
    void onAdRequestBlocked(int errorCode, string errorMessage);
}
