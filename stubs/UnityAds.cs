// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised, and every video shown
// is watched to the end, as by a viewer who does not skip.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        internal static bool initialized;
        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode) { initialized = true; Debug.Log("[ads] Unity Ads started, test mode " + testMode); }
        public static bool IsReady(string zone) => initialized;
        public static void Show(string zone, ShowOptions options)
        {
            Debug.Log("[ads] video " + zone + " watched to the end");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
