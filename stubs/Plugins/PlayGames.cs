// Stand-in for the Google Play Games sign-in plug-in. Sign-in succeeds with a local player whose
// name and e-mail come from the settings GPG_PLAYER_NAME and GPG_PLAYER_EMAIL; reports are kept in
// memory and answered success while signed in; the UIs print what they would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool requestEmail;

        public class Builder
        {
            bool email;
            public Builder RequestEmail() { email = true; return this; }
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { requestEmail = email };
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesLocalUser : ILocalUser
    {
        internal bool requestEmail;
        public bool authenticated { get; internal set; }
        public string userName => authenticated ? Environment.GetEnvironmentVariable("GPG_PLAYER_NAME") ?? "Player" : "";
        public string Email => authenticated && requestEmail ? Environment.GetEnvironmentVariable("GPG_PLAYER_EMAIL") ?? "player@example.com" : "";
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("PlayGames: signed in as " + userName);
            // The callback runs before Authenticate returns, whereas the plugin reports the result
            // later, once its sign-in finishes.
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>
        /// Nothing here reads this flag, so it changes no output, unlike the plugin, where it turns
        /// on the plugin's debug logging.
        /// </summary>
        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        string defaultBoard;
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance.config = configuration;
        public static PlayGamesPlatform Activate()
        {
            Instance.user.requestEmail = Instance.config.requestEmail;
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;
        public void SetDefaultLeaderboardForUI(string id) => defaultBoard = id;

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[id] = Math.Max(progress, achievements.GetValueOrDefault(id));
            callback(user.authenticated);
        }
        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            if (user.authenticated) achievements[id] = achievements.GetValueOrDefault(id) + steps;
            callback(user.authenticated);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(user.authenticated);
        }
        public void ShowAchievementsUI() =>
            Debug.Log("PlayGames: achievements UI: " + string.Join(", ", Format(achievements)));
        public void ShowLeaderboardUI() =>
            Debug.Log("PlayGames: leaderboard UI " + defaultBoard + ": " + string.Join(", ", Format(scores)));
        static IEnumerable<string> Format<T>(Dictionary<string, T> d) { foreach (var kv in d) yield return kv.Key + "=" + kv.Value; }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("PlayGames: signed out");
        }
    }
}
