// Stand-in for the social platform and the Play Games sign-in and leaderboard service (UnityEngine.Social, GooglePlayGames): sign-in succeeds, best scores kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new DefaultPlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        // The engine's own platform: no account, so its user is never signed in.
        class DefaultPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser
            {
                get { return this; }
            }

            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[social] no social platform: not signed in");
                callback(false);
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                Debug.Log("[social] no social platform: score " + score + " for " + board + " not reported");
                callback(false);
            }

            public void ShowLeaderboardUI()
            {
                Debug.Log("[social] no social platform: no leaderboard");
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;

        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        bool signedIn;

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        public static PlayGamesPlatform Activate()
        {
            InitializeInstance(new PlayGamesClientConfiguration());
            UnityEngine.Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        /// <summary>
        /// Signs in at once and reports success, with no account or sign-in screen, unlike the Play
        /// Games plugin.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            UnityEngine.Debug.Log("[play games] signed in");
            callback(true);
        }

        /// <summary>
        /// Scores stay in memory and are sent nowhere; a board keeps a new score only when it is
        /// higher. For example, reports of 50 and then 30 on one board keep 50 and log best 50 both
        /// times.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!signedIn)
            {
                UnityEngine.Debug.Log("[play games] score " + score + " for " + board + " not reported: not signed in");
                callback(false);
                return;
            }
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
            {
                best = score;
                bestScores[board] = score;
            }
            UnityEngine.Debug.Log("[play games] score " + score + " reported to " + board + ", best " + best);
            callback(true);
        }

        /// <summary>
        /// Lists the kept scores in the log instead of opening a leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            if (bestScores.Count == 0)
            {
                UnityEngine.Debug.Log("[play games] leaderboards: no scores yet");
                return;
            }
            foreach (KeyValuePair<string, long> board in bestScores)
            {
                UnityEngine.Debug.Log("[play games] leaderboard " + board.Key + ": best " + board.Value);
            }
        }
    }
}
