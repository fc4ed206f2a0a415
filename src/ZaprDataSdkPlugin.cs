/*
 * Controls a native Android data SDK through its Java plugin class. The setters only store
 * options, and startZaprService reads them, so they must be set before it runs. Each start, kill,
 * opt-out and opt-in call fetches the current Unity activity, creates a fresh plugin object, and
 * forwards the call only when an activity was found.
 */
using UnityEngine;

public class ZaprDataSdkPlugin : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprDataSdkPlugin;
    /// <summary>
    /// If the setters are never called, start sends these defaults: debugging and permission
    /// requests off, and a null privacy link.
    /// </summary>
    private bool isDataSdkDebuggingEnabled = false;
    private bool isRuntimePermissionRequestEnabled = false;
    private string privacyPolicyPageUrl;

    public void startZaprService()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin");
        // Options are applied before start in this order: debug, permission request, privacy link.
        if(activityContext != null)
        {
            zaprDataSdkPlugin.Call("enableDebug", isDataSdkDebuggingEnabled);
            zaprDataSdkPlugin.Call("enableRuntimePermissionRequest", isRuntimePermissionRequestEnabled);
            zaprDataSdkPlugin.Call("setPrivacyPolicyDialogLink", privacyPolicyPageUrl);
            zaprDataSdkPlugin.Call("start", activityContext);
        }
    }

    public void killZaprService()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        // A new plugin object is created here as well, so this call does not use the object made
        // by an earlier start.
        zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin");
        if (activityContext != null)
        {
            zaprDataSdkPlugin.Call("killSdk", activityContext);
        }
    }

    public void optOutOfZaprService()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin");
        if (activityContext != null)
        {
            zaprDataSdkPlugin.Call("optOut", activityContext);
        }
    }
    
    public void optInToZaprService()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin");
        if (activityContext != null)
        {
            zaprDataSdkPlugin.Call("optIn", activityContext);
        }
    }

    /// <summary>
    /// Takes effect only on the next startZaprService.
    /// </summary>
    public void enableDebug(bool debug)
    {
        isDataSdkDebuggingEnabled = debug;
    }

    public void enableRuntimePermissionRequest(bool enable)
    {
        isRuntimePermissionRequestEnabled = enable;
    }

    public void setPrivacyPolicyPageUrl(string url)
    {
        privacyPolicyPageUrl = url;
    }
}
