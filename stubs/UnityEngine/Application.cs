// Stand-in for Unity's engine (UnityEngine): the application, time, screen, log, saved
// preferences (in memory, or in a file the host names) and resources, written from what the
// game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Set by the host; reachable until it says otherwise.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The last address OpenURL was given.</summary>
        public static string lastOpenedURL;

        /// <summary>Takes effect at the next frame: the calling method runs on in the old scene.</summary>
        public static void LoadLevel(int index)
        {
            PlayerLoop.Request(index);
        }

        public static void LoadLevel(string name)
        {
            PlayerLoop.Request(PlayerLoop.IndexOf(name));
        }

        /// <summary>Takes effect at the next frame, as LoadLevel does, and destroys nothing.</summary>
        public static void LoadLevelAdditive(string name)
        {
            PlayerLoop.RequestAdditive(name);
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float timeScale = 1f;

        /// <summary>Scaled time since the start, in seconds.</summary>
        public static float time => (float)now;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The file Save writes, one preference a line; none keeps them in memory only.</summary>
        static string file;

        /// <summary>Every saved preference, by key.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(pair => pair.Key, StringComparer.Ordinal);

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out var value) && value is T found ? found : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => Get(key, 0f);
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key) => Get(key, "");
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);

        /// <summary>Has Save write to path, and reads back what that file holds, each value as its own type.</summary>
        public static void Load(string path)
        {
            file = path;
            if (!File.Exists(path))
                return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t', 3);
                values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[0] == "float" ? float.Parse(parts[2]) : parts[2];
            }
        }

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, All.Select(pair => (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + pair.Key + "\t" + pair.Value));
        }
    }

    public static class Resources
    {
        /// <summary>A Texture2D for each image under Resources/path of the build output, in name order.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder, "*.png")
                .Select(Path.GetFileNameWithoutExtension)
                .OrderBy(name => name, StringComparer.Ordinal)
                .Select(name => (Object)new Texture2D { name = name })
                .ToArray();
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class WWW
    {
        /// <summary>Form-URL encoding: spaces become +.</summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
