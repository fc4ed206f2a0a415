/*
 * Wraps a native Android rewarded video ad plugin. Options are kept in fields and pushed by
 * loadVideoAd just before the load request, while cacheVideoAd and showVideoAd forward directly.
 * The native side reports back through the private on… handlers, which forward to the reward
 * listener or the ad status listener if set. A completed view reaches onRewardVideoGratified with
 * the reward name and amount.
 */
using System;
using UnityEngine;

public class ZaprRewardedVideoAdPlugin : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprRewardedVideoAdPlugin;
    private bool isTestMode = false;
    private IZaprRewardedVideoAdListener rewardListener;
    private IZaprAdStatusListener mAdStatusListener;
    /// <summary>
    /// Pre-caching is on by default and is only sent to the plugin when turned off.
    /// </summary>
    private bool isPreCachingEnabled = true;
    private int userAge = -1;
    private string userGender = null;
    private string customAdServerUrl = null;
    private bool isCloseButtonEnabled = false;
    private bool permissionRequestEnabled = false;

    /// <summary>
    /// The activity and plugin object are fetched once at construction and shared by all calls.
    /// </summary>
    public ZaprRewardedVideoAdPlugin()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprRewardedVideoAdPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.video.ZaprRewardedVideoPlugin");
    }

    public void loadVideoAd(string adUnitId, IZaprRewardedVideoAdListener rewardVideoAdListener)
    {
        // The listener is replaced even when the id is invalid, so later callbacks go to the
        // newest listener.
        rewardListener = rewardVideoAdListener;

        // A null ad unit id skips all native calls and reports the failure to the given listener
        // instead.
        if (adUnitId != null)
        {
            // The object's name travels with the request so that native responses can be addressed
            // to this object's handlers.
            var gameObjName = gameObject.name;
            if (isTestMode)
            {
                zaprRewardedVideoAdPlugin.Call("setTestModeEnabled", isTestMode);
            }
            if (!isPreCachingEnabled)
            {
                zaprRewardedVideoAdPlugin.Call("setPreCachingEnabled", isPreCachingEnabled);
            }

            if (customAdServerUrl != null)
            {
                zaprRewardedVideoAdPlugin.Call("setAdServerUrl", customAdServerUrl);
            }
            if (permissionRequestEnabled)
            {
                zaprRewardedVideoAdPlugin.Call("setPermissionRequestEnabled", permissionRequestEnabled);
            }
            // Either a valid age or a gender causes both to be sent, with an unset age sent as -1.
            if (userAge > 0 || userGender != null)
            {
                zaprRewardedVideoAdPlugin.Call("setUserInfo", userAge, userGender);
            }

            // Unlike the other options, the close-button state is sent on every load, whether on
            // or off.
            zaprRewardedVideoAdPlugin.Call("enableVideoAdCloseButton", isCloseButtonEnabled);
            zaprRewardedVideoAdPlugin.Call("loadVideoAd", activityContext, adUnitId, gameObjName);
        }
        else
        {
            Debug.Log("AdUnit Id is invalid");
            if(rewardVideoAdListener != null)
            {
                rewardVideoAdListener.onRewardVideoError("AdUnitId is invalid");
            }
        }
    }

    public void setAdStatusListener(IZaprAdStatusListener adStatusListener)
    {
        mAdStatusListener = adStatusListener;
    }

    public void cacheVideoAd()
    {
        zaprRewardedVideoAdPlugin.Call("cacheVideoAd");
    }

    public void showVideoAd()
    {
        zaprRewardedVideoAdPlugin.Call("showVideoAd");
    }

    public void destroy()
    {
        if (zaprRewardedVideoAdPlugin != null)
        {
            zaprRewardedVideoAdPlugin.Call("destroyVideoAd");
        }
    }

    public void setLogLevel(string logLevel)
    {
        if (logLevel != null)
        {
            logLevel = logLevel.ToLower();
            // Only these six names, in any case, reach the plugin; other values are dropped
            // silently.
            if (logLevel.Equals("verbose") ||
                logLevel.Equals("debug") ||
                logLevel.Equals("info") ||
                logLevel.Equals("warn") ||
                logLevel.Equals("error") ||
                logLevel.Equals("none"))
            {
                zaprRewardedVideoAdPlugin.Call("setLogLevel", logLevel);
            }
        }
    }

    public void setPreCachingEnabled(bool enablePreCaching)
    {
        isPreCachingEnabled = enablePreCaching;
    }

    public void setTestModeEnabled(bool enableTestMode)
    {
        isTestMode = enableTestMode;
    }

    public void setAdServerUrl(string adServerUrl)
    {
        customAdServerUrl = adServerUrl;
    }

    public void enableVideoAdCloseButton(bool enable)
    {
        isCloseButtonEnabled = enable;
    }

    public void enableRuntimePermissionRequest(bool enable)
    {
        permissionRequestEnabled = enable;
    }

    public void setUserInfo(int age, string gender)
    {
        // Only ages 1 to 119 are kept, and a null gender keeps the earlier one, so neither value
        // can be cleared.
        if (age > 0 && age < 120)
        {
            userAge = age;
        }
        if (gender != null)
        {
            userGender = gender;
        }
    }

    /// <summary>
    /// The response and ready handlers pass the vastXml string on, while started, clicked, finished
    /// and closed drop their message.
    /// </summary>
    private void onZaprRewardVideoAdResponseReceived(String vastXml)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoResponseReceived(vastXml);
        }
    }

    private void onZaprRewardVideoAdReady(String vastXml)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoReady(vastXml);
        }
    }

    private void onZaprRewardVideoAdStarted(String message)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoStarted();
        }
    }

    private void onZaprRewardVideoAdClicked(String message)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoClicked();
        }
    }

    private void onZaprRewardVideoAdFinished(String message)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoFinished();
        }
    }

    private void onZaprRewardVideoPlayerClosed(String message)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoPlayerClosed();
        }
    }

    private void onZaprRewardVideoAdError(String error)
    {
        if (rewardListener != null)
        {
            rewardListener.onRewardVideoError(error);
        }
    }

    /// <summary>
    /// Response is "reward|amount"; the amount is written with a dot whatever the device's
    /// language.
    /// </summary>
    private void onZaprRewardVideoAdGratified(String response)
    {
        if (rewardListener != null)
        {
            string[] splittedResponse = response.Split('|');
            // "coins|2.5" yields onRewardVideoGratified("coins", 2.5); a missing '|' or a
            // non-numeric amount throws.
            rewardListener.onRewardVideoGratified(splittedResponse[0], Double.Parse(splittedResponse[1], System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    private void onZaprRewardVideoAdAlreadyLoaded(String adUnitId)
    {
        if (mAdStatusListener != null)
        {
            mAdStatusListener.onAdAlreadyLoaded(adUnitId);
        }
    }

    private void onZaprRewardVideoAdRequestBlocked(String response)
    {
        if (mAdStatusListener != null)
        {
            // Uses the same "code|message" format as the other request-blocked callbacks, so
            // "3|limit" gives code 3 and text "limit".
            string[] splittedResponse = response.Split('|');
            mAdStatusListener.onAdRequestBlocked(Int32.Parse(splittedResponse[0]), splittedResponse[1]);
        }
    }
}
