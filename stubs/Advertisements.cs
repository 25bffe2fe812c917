// Stand-in for Unity Ads, an ad service: no video plays, and the outcome is the one held in Result.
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
        public static ShowResult Result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions options) => options.resultCallback(Result);
    }
}
