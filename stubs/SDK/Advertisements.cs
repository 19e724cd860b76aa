// Stand-in for the Unity Ads SDK: no ad network here, so an ad "plays" for one frame and then
// reports the result the host has set (Finished unless it set Skipped or Failed), Failed while not ready.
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
        /// <summary>Set by the host.</summary>
        public static bool ready = true;
        /// <summary>Set by the host: the outcome of the next ads shown.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() { return ready; }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult shown = ready ? result : ShowResult.Failed;
            Engine.nextFrame.Add(() => options.resultCallback?.Invoke(shown));
        }
    }
}
