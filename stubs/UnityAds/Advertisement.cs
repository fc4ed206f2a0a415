// Stand-in for the Unity Ads service (not its code): an ad service whose placements are ready once
// it is initialised; Show prints the placement and calls back Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool _initialized;

        public static void Initialize(string gameId, bool testMode = false)
        {
            _initialized = true;
            Console.WriteLine("unity ads: initialised " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return _initialized;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Console.WriteLine("unity ads: show " + placementId);
            ShowResult result = _initialized ? ShowResult.Finished : ShowResult.Failed;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
