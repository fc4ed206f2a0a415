// Stand-in for the Android device (not Unity's or the SDK's code): Java objects whose calls are
// printed. The Zapr Java classes answer load and show as their SDK would, by sending the callback
// messages to the GameObject named in the load call.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string _className;
        string _adUnitId;
        string _callbackObject;
        bool _loaded;

        /// <summary>
        /// The arguments are ignored here, whereas Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        /// <summary>
        /// Only currentActivity gives an object; any other field gives default(T) in this stub,
        /// unlike Unity, which reads the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            return default(T);
        }

        /// <summary>
        /// No Java method runs here, unlike Unity: the call is printed, and Zapr load and show
        /// calls are answered at once with callback messages.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + _className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j._className : a ?? "null")) + ")");
            string prefix = _className.EndsWith("ZaprRewardedVideoPlugin") ? "onZaprRewardVideo"
                : _className.EndsWith("ZaprVideoPlugin") ? "onZaprVideo" : "onZaprInterstitial";
            if (methodName == "loadInterstitialAd" || methodName == "loadVideoAd")
            {
                _adUnitId = (string)args[1];
                _callbackObject = (string)args[2];
                if (_loaded)
                {
                    Send(prefix == "onZaprInterstitial" ? "onZaprAdAlreadyLoaded" : prefix + "AdAlreadyLoaded", _adUnitId);
                    return;
                }
                _loaded = true;
                if (prefix == "onZaprInterstitial")
                {
                    Send("onZaprInterstitialAdLoaded", _adUnitId);
                }
                else
                {
                    string vast = "<VAST version=\"3.0\"><Ad id=\"" + _adUnitId + "\"/></VAST>";
                    Send(prefix + "AdResponseReceived", vast);
                    Send(prefix + "AdReady", vast);
                }
            }
            else if (methodName == "showInterstitialAd" || methodName == "showVideoAd")
            {
                if (!_loaded)
                {
                    Send(prefix == "onZaprInterstitial" ? "onZaprFailedToLoadInterstitialAd" : prefix + "AdError", "no ad loaded");
                    return;
                }
                _loaded = false;
                if (prefix == "onZaprInterstitial")
                {
                    Send("onZaprInterstitialAdShown", _adUnitId);
                    Send("onZaprInterstitialAdClosed", _adUnitId);
                    return;
                }
                Send(prefix + "AdStarted", _adUnitId);
                Send(prefix + "AdFinished", _adUnitId);
                if (prefix == "onZaprRewardVideo")
                {
                    Send("onZaprRewardVideoAdGratified", "coins|10");
                }
                Send(prefix + "PlayerClosed", _adUnitId);
            }
        }

        void Send(string method, string message)
        {
            GameObject target = _callbackObject == null ? null : GameObject.Find(_callbackObject);
            if (target)
            {
                target.SendMessage(method, message);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
