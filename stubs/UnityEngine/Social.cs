// Stand-in for the Unity engine's social API: calls go to the active platform, which until another
// is activated is a local one whose user never signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        /// <summary>
        /// Set to null, it is the local platform again.
        /// </summary>
        public static ISocialPlatform Active
        {
            get => active ?? (active = new LocalPlatform());
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public string userName => "";
            public Texture2D image => null;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ShowAchievementsUI() => Debug.Log("ShowAchievementsUI: not signed in");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        Texture2D image { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }
}
