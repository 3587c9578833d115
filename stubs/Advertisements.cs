// Stand-in for the Unity Ads service (UnityEngine.Advertisements): not the real service.
// No ad is supported or ready, unless a test's own call sets the answer an ad gives.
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
        /// <summary>Set only by a test: an ad is there and ends with this answer</summary>
        public static ShowResult? TestAnswer;

        public static bool isSupported
        {
            get { return TestAnswer.HasValue; }
        }

        public static bool isShowing
        {
            get { return false; }
        }

        public static void Initialize(string appId, bool testMode)
        {
        }

        public static bool isReady(string zoneId)
        {
            return TestAnswer.HasValue;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (TestAnswer.HasValue && options.resultCallback != null) options.resultCallback(TestAnswer.Value);
        }
    }
}
