// Plain stand-in for the Unity engine: time, input, platform, prefs, JSON, logging and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static double _time;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)_time; } }

        // A frame is 1/60 s, scaled.
        internal static void Advance()
        {
            deltaTime = timeScale / 60f;
            _time += deltaTime;
        }

        internal static void Reset()
        {
            _time = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.Up.Contains(key); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public class AsyncOperation { }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// The platform is always LinuxPlayer here, whereas Unity reports the platform it actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return string.Empty; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// This only sets a flag that Game.Do acts on; Unity's player ends the application.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();
        public static int Range(int min, int max) { return Source.Next(min, max); }
        /// <summary>
        /// NextDouble is below 1, so max itself is never returned, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)Source.NextDouble() * (max - min); }
    }

    /// <summary>Kept as KEY=VALUE lines in persistentDataPath/PlayerPrefs.txt, written on every Set.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            Values.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (var line in File.ReadAllLines(FilePath))
                Values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Unity's JsonUtility writes public and [SerializeField] fields and skips properties.
        /// System.Text.Json with IncludeFields writes public fields and public properties, and
        /// leaves out private [SerializeField] fields.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, Options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) { Host.PendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Host.SceneName }; }
    }
}
