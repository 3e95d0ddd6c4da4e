// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network is reached: ads are initialized and
// ready, and a shown video answers its result callback on a later frame with Finished. A test can make
// videos not ready, or answer Skipped or Failed, through ready and result.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool isInitialized { get { return true; } }

        public static bool IsReady()
        {
            return ready;
        }

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show()
        {
            Console.WriteLine("[ad] interstitial shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId + " shown");
            EngineLoop.Later(() => options.resultCallback(result));
        }

        internal static void Reset()
        {
            ready = true;
            result = ShowResult.Finished;
        }
    }
}
