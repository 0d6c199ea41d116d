// Stand-in for the Unity engine: Social game services, a local player with leaderboards and
// achievements kept in memory (plain, runs without Unity).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        // Each board's best score.
        public static Dictionary<string, long> boards = new Dictionary<string, long>();

        // Every achievement progress report, in order.
        public static List<KeyValuePair<string, double>> progressReports = new List<KeyValuePair<string, double>>();

        private static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!boards.TryGetValue(board, out best) || score > best)
            {
                boards[board] = score;
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            progressReports.Add(new KeyValuePair<string, double>(achievementID, progress));
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
