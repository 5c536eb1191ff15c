// Stand-ins for the services that can't be had here: Unity Ads (ready is a flag that the host or a
// test sets), Game Center's leaderboard (Social) and the native share sheet (SharePluginiOS). Each
// prints what it was asked.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready;
        public static bool IsReady() => ready;
        public static void Show(string placementId, ShowOptions options)
        {
            var result = ready ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("ad " + placementId + ": " + result);
            options.resultCallback(result);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static void ShowLeaderboardUI() => Console.WriteLine("leaderboard shown");
    }
}

public static class SharePluginiOS
{
    public static void share(int type, string text, string imagePath, string url) =>
        Console.WriteLine("share " + type + ": " + text + " | " + imagePath + " | " + url);
}
