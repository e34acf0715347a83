// Stand-in for the part of the Unity engine that src/Achievements.cs uses. It is not Unity: it only
// lets the script build and run outside the engine. The host (the example, or a test) plays Unity's
// part: it sets Time.deltaTime for each frame and loads scenes with SceneManager.LoadScene.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Base class of a script that Unity attaches to a game object.
    /// </summary>
    public class MonoBehaviour
    {
    }

    /// <summary>
    /// Frame timing, set by the host before each frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    /// <summary>
    /// Int values kept by key, in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static IReadOnlyDictionary<string, int> All => values;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteKey(string key) => values.Remove(key);

        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The social platform that the script talks to. Until a platform is made active, the player is
    /// signed out and every report fails.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active != null ? Active.localUser : SignedOut.User;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active != null)
            {
                Active.ReportProgress(achievementID, progress, callback);
            }
            else
            {
                callback(false);
            }
        }

        private class SignedOut : ILocalUser
        {
            public static readonly SignedOut User = new SignedOut();

            public bool authenticated => false;

            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Knows the scene that the host loaded last.
    /// </summary>
    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
    }
}
