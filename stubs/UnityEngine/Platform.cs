// Stand-in for Unity's player services: Application, Time, Screen, SystemInfo, PlayerPrefs (a file) and Debug (standard error).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        AutoRotation = 5
    }

    // The host stands in for an Android phone.
    public static class Application
    {
        /// <summary>
        /// Always reports Android, even in the editor or on other hosts, where Unity reports the
        /// platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        // The folder exists, as Unity guarantees.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.DataPath);
                return Host.DataPath;
            }
        }

        public static SystemLanguage systemLanguage => Host.Language;

        public static string version => Host.Version;

        /// <summary>
        /// Nothing is opened here: the link is kept in Host.LastOpenedUrl and printed, whereas
        /// Unity hands it to the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.LastOpenedUrl = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// Fixed at a third of a second with no setter, while Unity lets the game change this
        /// limit.
        /// </summary>
        public static float maximumDeltaTime => 1f / 3f;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920, whatever the host's display is, unlike Unity, which
        /// reports the real screen.
        /// </summary>
        public static int width { get; } = 1080;

        public static int height { get; } = 1920;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the host computer's name, not the name or model of a phone as Unity would on
        /// Android.
        /// </summary>
        public static string deviceName => Environment.MachineName;

        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    // Kept in PlayerPrefs.json under Application.persistentDataPath, read when first needed, written by Save.
    public static class PlayerPrefs
    {
        private sealed class Stored
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Dictionary<string, object> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        Stored stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
                        foreach (KeyValuePair<string, int> pair in stored.Ints)
                        {
                            values[pair.Key] = pair.Value;
                        }
                        foreach (KeyValuePair<string, string> pair in stored.Strings)
                        {
                            values[pair.Key] = pair.Value;
                        }
                    }
                }
                return values;
            }
        }

        // Unsaved values are lost; the file is read again when next needed.
        internal static void Forget()
        {
            values = null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Stored stored = new Stored();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                if (pair.Value is int i)
                {
                    stored.Ints[pair.Key] = i;
                }
                else
                {
                    stored.Strings[pair.Key] = (string)pair.Value;
                }
            }
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + (message ?? "Null"));
        }
    }
}
