// Stand-ins for what the game reaches beyond its scenes: Unity's SceneManager (scenes come from the builders
// the host registers with Engine), UnityEngine.Audio (imported, nothing taken), the ad service
// (UnityEngine.Advertisements: the ad ends as the host says, finished unless told) and the game services
// (Social, UnityEngine.SocialPlatforms and GameCenter, Google Play Games' PlayGamesPlatform: kept in memory,
// printed by the Show calls). Not the makers' code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        internal static ShowResult next;
        public static bool isShowing { get; private set; }

        internal static void Reset()
        {
            initialized = isShowing = false;
            next = ShowResult.Finished;
        }

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string placementId) => initialized && !isShowing;
        public static void Show() => Show(null, null);

        /// <summary>The ad plays to the end the host set for it, then the callback hears how it ended.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId)) return;
            isShowing = true;
            ShowResult result = next;
            next = ShowResult.Finished;
            Engine.Out.WriteLine("ad: " + (placementId ?? "default") + " " + result);
            isShowing = false;
            options?.resultCallback?.Invoke(result);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>A game service kept in memory: the best score per leaderboard and the progress per achievement,
    /// once the local user has signed in.</summary>
    public class Local
    {
        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();
        readonly SortedDictionary<string, double> progress = new SortedDictionary<string, double>();
        public LocalUser localUser { get; } = new LocalUser();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board, long.MinValue));
            callback(localUser.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) this.progress[achievementID] = progress;
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI() => Print("Leaderboards", scores);
        public void ShowAchievementsUI() => Print("Achievements", progress);

        static void Print<T>(string title, SortedDictionary<string, T> kept)
        {
            Engine.Out.WriteLine(title + ":" + (kept.Count == 0 ? " none" : ""));
            foreach (var kv in kept) Engine.Out.WriteLine("  " + kv.Key + " " + kv.Value);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.Local Active { get; set; } = new SocialPlatforms.Local();
        public static SocialPlatforms.Local.LocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local
    {
        internal static PlayGamesPlatform instance;

        /// <summary>Makes the one Play Games platform the active one.</summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = instance ??= new PlayGamesPlatform();
            return instance;
        }
    }
}
