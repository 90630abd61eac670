// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): calls are forwarded to
// Social.Active. Until a platform is activated, the local user is signed out and sign-in fails.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>
    /// Sign-in and reports answer false through their callback right away, and the two UI calls do
    /// nothing, where Unity's Social hands these to the active platform's service.
    /// </summary>
    class NoPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public string userName => "";
        public void Authenticate(Action<bool> callback) => callback(false);
        public void ReportProgress(string id, double progress, Action<bool> callback) => callback(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static SocialPlatforms.ISocialPlatform active;
        public static SocialPlatforms.ISocialPlatform Active { get => active ??= new SocialPlatforms.NoPlatform(); set => active = value; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
