// Stand-in for the Play Games sign-in service (not its code): signing in always succeeds; achievement
// progress and leaderboard scores are kept in memory and accepted while signed in, refused when
// signed out; the achievements and leaderboard screens print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>Makes the platform the one that Social forwards to.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void SignOut() { user.authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            callback(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements screen: " + achievements.Count + " unlocked");
            foreach (KeyValuePair<string, double> a in achievements) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboard screen:");
            foreach (KeyValuePair<string, long> s in scores) Console.WriteLine("  " + s.Key + " " + s.Value);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("Leaderboard screen " + leaderboardId + ":");
            foreach (KeyValuePair<string, long> s in scores) Console.WriteLine("  " + s.Key + " " + s.Value);
        }
    }
}
