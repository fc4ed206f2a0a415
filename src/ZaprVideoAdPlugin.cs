/*
 * Wraps a native Android video ad plugin in the same way as the rewarded video wrapper, but
 * without the reward callback. Options live in fields, loadVideoAd sends them and requests the ad,
 * and the private handlers relay native events to the video listener or the ad status listener.
 */
using System;
using UnityEngine;

public class ZaprVideoAdPlugin : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprVideoAdPlugin;
    private bool isTestMode = false;
    private IZaprVideoAdListener listener;
    private IZaprAdStatusListener mAdStatusListener;
    private bool isPreCachingEnabled = true;
    private int userAge = -1;
    private string userGender = null;
    private string customAdServerUrl = null;
    private bool isCloseButtonEnabled = false;
    private bool permissionRequestEnabled = false;

    /// <summary>
    /// The activity and plugin object are fetched once, when the component is constructed.
    /// </summary>
    public ZaprVideoAdPlugin()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprVideoAdPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.video.ZaprVideoPlugin");
    }

    public void loadVideoAd(string adUnitId, IZaprVideoAdListener videoAdListener)
    {
        // The listener is stored before the id check, so the error callback and later events both
        // use it.
        listener = videoAdListener;

        // A null id makes no native call and reports "AdUnitId is invalid" to the listener, if one
        // was given.
        if (adUnitId != null)
        {
            var gameObjName = gameObject.name;
            // Test mode, disabled pre-caching, a custom server URL and permission requests are
            // pushed only when they differ from their defaults.
            if (isTestMode)
            {
                zaprVideoAdPlugin.Call("setTestModeEnabled", isTestMode);
            }
            if (!isPreCachingEnabled)
            {
                zaprVideoAdPlugin.Call("setPreCachingEnabled", isPreCachingEnabled);
            }

            if (customAdServerUrl != null)
            {
                zaprVideoAdPlugin.Call("setAdServerUrl", customAdServerUrl);
            }
            if (permissionRequestEnabled)
            {
                zaprVideoAdPlugin.Call("setPermissionRequestEnabled", permissionRequestEnabled);
            }
            // When only the gender was given, the unset age is sent as -1.
            if (userAge > 0 || userGender != null)
            {
                zaprVideoAdPlugin.Call("setUserInfo", userAge, userGender);
            }

            // The close-button state is sent on every load, followed by the load call with the
            // activity, the id and this object's name.
            zaprVideoAdPlugin.Call("enableVideoAdCloseButton", isCloseButtonEnabled);
            zaprVideoAdPlugin.Call("loadVideoAd", activityContext, adUnitId, gameObjName);
        }
        else
        {
            Debug.Log("AdUnit Id is invalid");
            if (videoAdListener != null)
            {
                videoAdListener.onVideoAdError("AdUnitId is invalid");
            }
        }
    }

    public void setAdStatusListener(IZaprAdStatusListener adStatusListener)
    {
        mAdStatusListener = adStatusListener;
    }

    public void cacheVideoAd()
    {
        zaprVideoAdPlugin.Call("cacheVideoAd");
    }

    public void showVideoAd()
    {
        zaprVideoAdPlugin.Call("showVideoAd");
    }

    public void destroy()
    {
        if (zaprVideoAdPlugin != null)
        {
            zaprVideoAdPlugin.Call("destroyVideoAd");
        }
    }

    public void setLogLevel(string logLevel)
    {
        if (logLevel != null)
        {
            logLevel = logLevel.ToLower();
            // Names are lowercased first, so "Info" is accepted, while names outside the six are
            // ignored.
            if (logLevel.Equals("verbose") ||
                logLevel.Equals("debug") ||
                logLevel.Equals("info") ||
                logLevel.Equals("warn") ||
                logLevel.Equals("error") ||
                logLevel.Equals("none"))
            {
                zaprVideoAdPlugin.Call("setLogLevel", logLevel);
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
        // An age must be 1 to 119 to be stored, and a null gender is ignored, keeping any previous
        // value.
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
    /// Each handler ignores events while no listener is set; response and ready pass the vastXml
    /// string on, while started, clicked, finished and closed drop their argument.
    /// </summary>
    private void onZaprVideoAdResponseReceived(String vastXml)
    {
        if (listener != null)
        {
            listener.onResponseReceived(vastXml);
        }
    }

    private void onZaprVideoAdReady(String vastXml)
    {
        if (listener != null)
        {
            listener.onVideoAdReady(vastXml);
        }
    }

    private void onZaprVideoAdStarted(String message)
    {
        if (listener != null)
        {
            listener.onVideoAdStarted();
        }
    }

    private void onZaprVideoAdClicked(String message)
    {
        if (listener != null)
        {
            listener.onVideoAdClicked();
        }
    }

    private void onZaprVideoAdFinished(String message)
    {
        if (listener != null)
        {
            listener.onVideoAdFinished();
        }
    }

    private void onZaprVideoPlayerClosed(String message)
    {
        if (listener != null)
        {
            listener.onVideoPlayerClosed();
        }
    }

    /// <summary>
    /// Errors from the native side reach the same onVideoAdError that is used for a null ad unit
    /// id.
    /// </summary>
    private void onZaprVideoAdError(String error)
    {
        if (listener != null)
        {
            listener.onVideoAdError(error);
        }
    }

    private void onZaprVideoAdAlreadyLoaded(String adUnitId)
    {
        if (mAdStatusListener != null)
        {
            mAdStatusListener.onAdAlreadyLoaded(adUnitId);
        }
    }

    private void onZaprVideoAdRequestBlocked(String response)
    {
        if (mAdStatusListener != null)
        {
            // The response is split on '|', so "3|limit" gives code 3 and "limit"; a response with
            // no '|' or a non-numeric code throws.
            string[] splittedResponse = response.Split('|');
            mAdStatusListener.onAdRequestBlocked(Int32.Parse(splittedResponse[0]), splittedResponse[1]);
        }
    }
}
