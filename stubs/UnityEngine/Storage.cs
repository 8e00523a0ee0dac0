// Stands in for the Unity engine: PlayerPrefs, kept for real in playerprefs.json in the folder that
// GAME_DATA_DIR names (the current folder when unset), and WWW, which reads the game's web site
// from the folder that WEB_ROOT names (stubs/site when unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Prefs
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static string loadedFrom;
        static Prefs prefs;

        static string FileName => Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "", "playerprefs.json");

        // Read again whenever GAME_DATA_DIR points elsewhere.
        static Prefs Stored
        {
            get
            {
                if (loadedFrom != FileName)
                {
                    loadedFrom = FileName;
                    prefs = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Prefs>(File.ReadAllText(loadedFrom), options) : new Prefs();
                }
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Stored.Strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Stored.Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Stored.Floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static void SetString(string key, string value) => Set(Stored.Strings, key, value ?? "");

        public static void SetInt(string key, int value) => Set(Stored.Ints, key, value);

        public static void SetFloat(string key, float value) => Set(Stored.Floats, key, value);

        public static bool HasKey(string key) => Stored.Ints.ContainsKey(key) || Stored.Floats.ContainsKey(key) || Stored.Strings.ContainsKey(key);

        public static void DeleteAll()
        {
            prefs = new Prefs();
            Save();
        }

        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Stored, options));

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            values[key] = value;
            // Each set writes the whole file at once in this stub, while Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }
    }

    public class WWW
    {
        public readonly bool isDone;
        public readonly string text, error;

        // Reads the file named by the last part of the address's path.
        public WWW(string url)
        {
            string file = Path.Combine(Environment.GetEnvironmentVariable("WEB_ROOT") ?? "stubs/site", new Uri(url).Segments.Last());
            if (File.Exists(file))
                text = File.ReadAllText(file);
            else
                error = "404 Not Found";
            // The whole request finishes in the constructor, so isDone is already true, unlike
            // Unity's WWW, which loads in the background.
            isDone = true;
        }
    }
}
