// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: ready once initialised, and a shown
// video finishes at once and tells its callback so.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static bool isReady(string zoneId) { return initialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
