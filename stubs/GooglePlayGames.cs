// Stand-in for the Google Play Games plugin and its service. It is not the plugin and reaches no
// server: the service is kept in memory, and the host sets whether it can be reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// The Play Games platform. Once activated, Social signs in and reports through it.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;

        public bool authenticated => PlayGamesService.SignedIn;

        /// <summary>
        /// A report reaches the service only while the player is signed in and it can be reached.
        /// </summary>
        private bool reachable => authenticated && PlayGamesService.Online;

        public void Authenticate(Action<bool> callback)
        {
            if (PlayGamesService.Online)
            {
                PlayGamesService.SignedIn = true;
            }
            callback(PlayGamesService.Online);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (reachable && progress >= 100.0)
            {
                PlayGamesService.Unlocked.Add(achievementID);
            }
            callback(reachable);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            bool sent = reachable;
            if (sent)
            {
                PlayGamesService.Steps.TryGetValue(achievementID, out int total);
                PlayGamesService.Steps[achievementID] = total + steps;
            }
            PlayGamesService.Answer(() => callback(sent));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// What the Play Games service holds for the player: whether it can be reached, whether the
    /// player signed in, the achievements unlocked, and the steps sent per achievement id. While
    /// Delayed is set, the answers to increments wait until AnswerPending, as a slow service's do.
    /// </summary>
    public static class PlayGamesService
    {
        public static bool Online = true;
        public static bool SignedIn;
        public static bool Delayed;
        public static readonly SortedSet<string> Unlocked = new SortedSet<string>();
        public static readonly SortedDictionary<string, int> Steps = new SortedDictionary<string, int>();
        private static readonly Queue<Action> pending = new Queue<Action>();

        internal static void Answer(Action answer)
        {
            if (Delayed)
            {
                pending.Enqueue(answer);
            }
            else
            {
                answer();
            }
        }

        public static void AnswerPending()
        {
            while (pending.Count > 0)
            {
                pending.Dequeue()();
            }
        }

        public static void Reset()
        {
            Online = true;
            SignedIn = false;
            Delayed = false;
            pending.Clear();
            Unlocked.Clear();
            Steps.Clear();
        }
    }
}
