// Stand-in for the Google Play Games plugin (not its code): a sign-in service stand-in that signs
// a local player in and prints what is reported and shown.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform _instance;
        bool _authenticated;

        public static PlayGamesPlatform Instance { get { return _instance ?? (_instance = new PlayGamesPlatform()); } }

        /// <summary>
        /// Makes this the platform behind Social.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return _authenticated; } }

        /// <summary>
        /// Signs in at once and always passes true, with no account or sign-in screen, unlike the
        /// real plugin, whose sign-in can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            Console.WriteLine("play games: signed in");
            callback(true);
        }

        public void SignOut()
        {
            _authenticated = false;
            Console.WriteLine("play games: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("play games: achievement " + achievementID + " " + progress + (_authenticated ? "" : " refused, not signed in"));
            callback(_authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("play games: score " + score + " to " + board + (_authenticated ? "" : " refused, not signed in"));
            callback(_authenticated);
        }

        /// <summary>
        /// Only prints, where the real plugin opens the native achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Console.WriteLine("play games: achievements shown");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("play games: leaderboards shown");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("play games: leaderboard " + leaderboardId + " shown");
        }
    }
}
