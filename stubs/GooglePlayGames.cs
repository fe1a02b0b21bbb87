// Stand-in for the Google Play Games plug-in: only the members that src/ calls. Sign-in always
// succeeds; after it, reports and increments are recorded, printed and answer true, before it false.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames.OurUtils { }

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance = new();
        public bool authenticated;
        public readonly Dictionary<string, double> Achievements = new();
        public readonly Dictionary<string, List<long>> Boards = new();

        /// <summary>Makes Play Games the platform that Social hands its calls to.</summary>
        public static void Activate() => Social.Active = Instance;
        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Signed in to Play Games");
            callback(true);
        }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Record("Achievement " + achievementID, progress, () => Achievements[achievementID] = progress, callback);
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) =>
            Record("Achievement " + achievementID + " +", steps, () => Achievements[achievementID] = Achievements.GetValueOrDefault(achievementID) + steps, callback);
        public void ReportScore(long score, string board, Action<bool> callback) =>
            Record("Score on " + board, score, () => { if (!Boards.ContainsKey(board)) Boards[board] = new List<long>(); Boards[board].Add(score); }, callback);
        /// <summary>
        /// Prints the recorded scores from highest to lowest instead of opening the leaderboard
        /// screen that the plug-in shows.
        /// </summary>
        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("Leaderboard " + board + ": " + string.Join(", ", Boards.GetValueOrDefault(board, new List<long>()).OrderDescending()));

        void Record(string what, object value, Action record, Action<bool> callback)
        {
            if (authenticated)
            {
                record();
                Console.WriteLine(what + " " + value);
            }
            callback(authenticated);
        }
    }
}
