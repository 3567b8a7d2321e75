// Stand-in for the Google Play Games plug-in: it becomes Social.Active, keeps achievement steps,
// progress and scores in memory and prints each call. Sign-in answers not signed in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("PlayGames Authenticate: not signed in");
            callback(false);
        }

        /// <summary>
        /// This counts the steps and reports success although no one is signed in; the Play Games
        /// plug-in gives false to achievement and score calls made while signed out.
        /// </summary>
        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
        {
            int now;
            steps.TryGetValue(achievementID, out now);
            steps[achievementID] = now + stepsToIncrement;
            Console.WriteLine("PlayGames IncrementAchievement " + achievementID + " +" + stepsToIncrement);
            callback(true);
        }

        /// <summary>Prints only a change: the menu reports its progress every frame.</summary>
        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            double was;
            if (!progress.TryGetValue(achievementID, out was) || was != value)
                Console.WriteLine("PlayGames ReportProgress " + achievementID + " " + value);
            progress[achievementID] = value;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine("PlayGames ReportScore " + board + " " + score);
            callback(true);
        }

        public void ShowAchievementsUI() { Console.WriteLine("PlayGames ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Console.WriteLine("PlayGames ShowLeaderboardUI"); }
    }
}
