// Stand-in for the Unity engine's platform layer: time scale, input (set by the host, as the device
// would), application, quality settings, PlayerPrefs (in memory for the life of the process) and the log.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape, UpArrow, DownArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();

        /// <summary>The tilt sensor; the host sets it.</summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>The key is down for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);

        public static void Hold(KeyCode key, bool pressed)
        {
            if (pressed) held.Add(key);
            else held.Remove(key);
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            down.Clear();
            held.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitCalled;

        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitCalled = true;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount = 1;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    }
}
