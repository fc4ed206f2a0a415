/*
 * Wraps a native Android interstitial ad plugin. Setters store options in fields,
 * loadInterstitialAd pushes them to the plugin and starts the load with this game object's name,
 * and showInterstitialAd displays the ad. Native results arrive at the private single-string on…
 * handlers, which forward to the interstitial listener or the ad status listener when one is set.
 */
using System;
using UnityEngine;

public class ZaprInterstitialAdPlugin : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprInterstitialPlugin;
    private bool isTestMode = false;
    private IZaprInterstitialAdListener listener;
    private IZaprAdStatusListener mAdStatusListener;
    private string backgroundColor = "#DD000000";
    private int userAge = -1;
    private string userGender = null;
    private string customAdServerUrl = null;
    private bool permissionRequestEnabled = false;

    /// <summary>
    /// The activity and native plugin are acquired once, when the component is constructed, and
    /// every later call reuses them.
    /// </summary>
    public ZaprInterstitialAdPlugin()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprInterstitialPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.banner.ZaprInterstitialPlugin");
    }

    public void loadInterstitialAd(string adUnitId, IZaprInterstitialAdListener interstitialListener)
    {
        // The listener is stored even when the ad unit id is null, and each new load replaces it.
        listener = interstitialListener;

        if (adUnitId != null)
        {
            String gameObjName = gameObject.name;
            // Options are sent only when they differ from their defaults, while background color
            // is always sent before the load itself, so settings must be made before loading.
            if (isTestMode)
            {
                zaprInterstitialPlugin.Call("setTestModeEnabled", isTestMode);
            }

            if (customAdServerUrl != null)
            {
                zaprInterstitialPlugin.Call("setAdServerUrl", customAdServerUrl);
            }
            if (permissionRequestEnabled)
            {
                zaprInterstitialPlugin.Call("setPermissionRequestEnabled", permissionRequestEnabled);
            }
            // User info is sent if either part was set; an unset age goes as -1 and an unset
            // gender as null.
            if (userAge > 0 || userGender != null)
            {
                zaprInterstitialPlugin.Call("setUserInfo", userAge, userGender);
            }
            zaprInterstitialPlugin.Call("setBackgroundColor", backgroundColor);
            zaprInterstitialPlugin.Call("loadInterstitialAd", activityContext, adUnitId, gameObjName);
        }
        else
        {
            Debug.Log("AdUnit id is invalid");
        }
    }

    public void setAdStatusListener(IZaprAdStatusListener adStatusListener)
    {
        mAdStatusListener = adStatusListener;
    }

    public void showInterstitialAd()
    {
        zaprInterstitialPlugin.Call("showInterstitialAd");
    }

    public void destroy()
    {
        if (zaprInterstitialPlugin != null)
        {
            zaprInterstitialPlugin.Call("destroyInterstitialAd");
        }
    }

    public void setLogLevel(string logLevel)
    {
        if (logLevel != null)
        {
            logLevel = logLevel.ToLower();
            // Level names are compared after lowercasing, so "WARN" is accepted; any other name is
            // ignored and no call is made.
            if (logLevel.Equals("verbose") ||
                logLevel.Equals("debug") ||
                logLevel.Equals("info") ||
                logLevel.Equals("warn") ||
                logLevel.Equals("error") ||
                logLevel.Equals("none"))
            {
                zaprInterstitialPlugin.Call("setLogLevel", logLevel);
            }
        }
    }

    public void setTestModeEnabled(bool enableTestMode)
    {
        isTestMode = enableTestMode;
    }

    public void setAdServerUrl(string adServerUrl) {
        customAdServerUrl = adServerUrl;
    }

    public void setInterstitialAdBackgroundColor(string colorString){
        backgroundColor = colorString;
    }

    public void enableRuntimePermissionRequest(bool enable)
    {
        permissionRequestEnabled = enable;
    }

    public void setUserInfo(int age, string gender)
    {
        // Ages outside 1 to 119 and null genders leave the previous values in place.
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
    /// Load, show, click, close and failure each map to one listener method, and only the failure
    /// passes the message on.
    /// </summary>
    private void onZaprInterstitialAdLoaded(String message)
    {
        if (listener != null)
        {
            listener.onInterstitialAdReady();
        }
    }

    private void onZaprInterstitialAdShown(String message)
    {
        if (listener != null)
        {
            listener.onInterstitialAdShown();
        }
    }

    private void onZaprInterstitialAdClicked(String message)
    {
        if (listener != null)
        {
            listener.onInterstitialAdClicked();
        }
    }

    private void onZaprInterstitialAdClosed(String message)
    {
        if (listener != null)
        {
            listener.onInterstitialAdClosed();
        }
    }

    private void onZaprFailedToLoadInterstitialAd(String message)
    {
        if (listener != null)
        {
            listener.onInterstitialAdError(message);
        }
    }

    private void onZaprAdAlreadyLoaded(String adUnitId)
    {
        if (mAdStatusListener != null)
        {
            mAdStatusListener.onAdAlreadyLoaded(adUnitId);
        }
    }

    private void onZaprAdRequestBlocked(String response)
    {
        if (mAdStatusListener != null)
        {
            // Expects "code|message", so "3|limit" calls onAdRequestBlocked(3, "limit"); a
            // response without '|' or with a non-numeric code throws.
            string[] splittedResponse = response.Split('|');
            mAdStatusListener.onAdRequestBlocked(Int32.Parse(splittedResponse[0]), splittedResponse[1]);
        }
    }
}
