// Stand-in for Unity's Application, Screen, Input, SystemInfo, PlayerPrefs and Random: plain values of an Android device with no input, folders under Host.RunDir.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string Dir(string name) { var d = Path.Combine(Host.RunDir, name); Directory.CreateDirectory(d); return d; }
        public static string persistentDataPath => Dir("persistent");
        public static string temporaryCachePath => Dir("cache");
        public static string dataPath => Dir("data");
        public static string streamingAssetsPath => Dir("streaming");
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version = "1.0.0";
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only saves the preferences and raises Host.QuitRequested; the process keeps running,
        /// where Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        static readonly HashSet<UserAuthorization> granted = new HashSet<UserAuthorization>();
        public static bool HasUserAuthorization(UserAuthorization mode) => granted.Contains(mode);
        /// <summary>
        /// Grants the mode at once without asking, where Unity puts the request to the user, who
        /// may refuse.
        /// </summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { granted.Add(mode); return new AsyncOperation(); }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "Stand-in Device";
        public static string operatingSystem => "Android OS 10 / API-29";
        public static int systemMemorySize => 4096;
        public static string graphicsDeviceName => "None";
        public static string graphicsDeviceVersion => "None";
        public static int graphicsMemorySize => 1024;
        public static bool graphicsMultiThreaded => false;
        public static int graphicsShaderLevel => 35;
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 2000;
        public static string processorType => "ARM64";
    }

    // Kept in memory and written as JSON to persistentDataPath/PlayerPrefs.json on Save (and on Quit).
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return prefs;
            }
        }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value ?? "";
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() { if (prefs != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs)); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// A maxExclusive below minInclusive gives minInclusive here, where Unity swaps the two
        /// bounds and draws between them; equal bounds give minInclusive in both.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
    }
}
