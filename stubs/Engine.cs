// Stand-in for Unity's static services: Time, Input (keys held by the host for one frame), Application,
// PlayerPrefs (kept in a file in persistentDataPath), JsonUtility, Resources, QualitySettings, Debug,
// the inspector attributes and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static HashSet<string> keys = new HashSet<string>();

        /// <summary>Host: holds a key down during the next frame.</summary>
        public static void Hold(string key) => keys.Add(key);

        public static bool GetKey(string name) => keys.Contains(name);

        /// <summary>
        /// Here this is true on every frame the key is held, unlike Unity, where it is true only on
        /// the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(string name) => keys.Contains(name);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string persistentDataPath = Directory.GetCurrentDirectory();

        /// <summary>
        /// Always LinuxPlayer here, whatever the machine, unlike Unity, which reports the platform
        /// it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>Host: set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
                }
                return store;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        /// <summary>
        /// Each setter here writes the whole file at once, whereas Unity keeps changes in memory
        /// until PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Always an empty array here, unlike Unity, which loads the assets found under path in a
        /// Resources folder.
        /// </summary>
        public static Object[] LoadAll(string path) => new Object[0];
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static float shadowDistance = 40;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : PropertyAttribute { }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForFixedUpdate : YieldInstruction { }
}
