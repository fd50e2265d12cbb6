// Stand-in for Unity's small static services: Time, Debug, Application, Screen, Random, PlayerPrefs, and the enums
// RuntimePlatform and SystemLanguage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double unscaledNow;
        static float dt;
        static int frames;
        static float scale = 1;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return dt; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0, value); }
        }

        internal static void Advance(float frame)
        {
            frames++;
            dt = frame * scale;
            unscaledNow += frame;
            now += dt;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            dt = 0;
            frames = 0;
            scale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public static class Application
    {
        /// <summary>
        /// Always reports Android whatever the host is, whereas Unity reports the platform the game
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                // Any UI culture other than Chinese gives English here, whereas Unity reports the
                // system's actual language. A Chinese culture whose name holds TW, HK or Hant
                // gives ChineseTraditional, and any other Chinese culture gives ChineseSimplified.
                if (c.TwoLetterISOLanguageName != "zh") return SystemLanguage.English;
                return c.Name.Contains("TW") || c.Name.Contains("HK") || c.Name.Contains("Hant")
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(Engine.DefaultSeed);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rng.NextDouble() * Math.PI * 2, r = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }
    }

    // 存在 persistentDataPath/PlayerPrefs.json 里, 每次写入都保存; 路径变了就重新读
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void ResetCache()
        {
            values = null;
            loadedFrom = null;
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            Save();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
