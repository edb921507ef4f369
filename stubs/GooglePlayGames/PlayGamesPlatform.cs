// Stand-in for the Google Play Games plug-in: a sign-in and achievements service that signs in as
// this machine's user and keeps what is reported in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public readonly HashSet<string> unlocked = new HashSet<string>();
        public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public string userName => authenticated ? Environment.UserName : "";
        public Texture2D image { get; private set; }

        /// <summary>
        /// Sign-in here always succeeds at once and calls back with true, with a blank 96 by 96
        /// image. The real plug-in signs in through Google Play services, which can fail or be
        /// refused.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            image = new Texture2D(96, 96);
            callback(true);
        }

        /// <summary>
        /// An achievement reported at 100 is kept as unlocked.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100)
                unlocked.Add(achievementID);
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!bestScores.TryGetValue(board, out long best) || score > best))
                bestScores[board] = score;
            callback(authenticated);
        }

        public void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", unlocked));

        public void ShowLeaderboardUI(string board) => Debug.Log("Leaderboard " + board + ": " + (bestScores.TryGetValue(board, out long best) ? best : 0));

        public void SignOut()
        {
            authenticated = false;
            image = null;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames.BasicApi.SavedGame
{
}

namespace GooglePlayGames.OurUtils
{
}
