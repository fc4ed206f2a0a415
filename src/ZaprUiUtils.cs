/*
 * Holds a native Android UI helper created with the current activity at construction, and updateUi
 * forwards to it only when an activity was found. Start and Update are empty.
 */
using UnityEngine;

public class ZaprUiUtils : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprUiUtils;

    public ZaprUiUtils()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        zaprUiUtils = new AndroidJavaObject("com.redbricklane.zapr.unity.banner.ZaprUiUtils");
    }

    public void updateUi()
    {
        if (activityContext != null)
        {
            zaprUiUtils.Call("updateUi", activityContext);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
