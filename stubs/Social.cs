// Stand-in for Google Play Games behind Unity's Social API: a plain replacement, not the service.
// It logs the reported achievement and answers the callback as a signed-in player's would.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games stand-in: " + achievementID + " at " + progress + "%");
            callback(true);
        }
    }
}
