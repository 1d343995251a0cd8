// Stand-in for Unity's runtime services: Debug, Time, Input, Random, Application, PlayerPrefs,
// JsonUtility (handed to Newtonsoft.Json), the inspector attributes and scene management.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub; in Unity 0.02 is only the default and scripts
        /// may set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input
    {
        // What was typed during this frame.
        public static string inputString { get; internal set; } = "";
    }

    // Unity's ranges: an int max is exclusive, a float max inclusive. UNITY_RANDOM_SEED makes runs repeatable.
    public static class Random
    {
        static System.Random generator = Create();

        static System.Random Create()
        {
            string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
            return int.TryParse(seed, out int value) ? new System.Random(value) : new System.Random();
        }

        internal static void Reseed() => generator = Create();

        // 0 to 1, both included
        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        public static float Range(float min, float max) => min + value * (max - min);
    }

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        Unknown = 42
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "fr": return SystemLanguage.French;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        // UNITY_PERSISTENT_DATA_PATH sets the folder; tests point it at a temporary one.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OhNoNinjas");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only prints the address to the console; Unity hands it to the system browser or the
        /// registered handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Read() => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();

        static void Write(Store store) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(store));

        public static int GetInt(string key, int defaultValue) => Read().ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue) => Read().strings.TryGetValue(key, out string v) ? v : defaultValue;

        /// <summary>
        /// Each set reads and rewrites PlayerPrefs.json at once, and each get rereads it; Unity
        /// keeps preferences in memory and writes them to disk on PlayerPrefs.Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Store store = Read();
            store.ints[key] = value;
            Write(store);
        }

        public static void SetString(string key, string value)
        {
            Store store = Read();
            store.strings[key] = value;
            Write(store);
        }
    }

    // Public and [SerializeField] fields, as Unity's serializer sees them.
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var members = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        /// <summary>
        /// Newtonsoft.Json also handles top-level arrays, lists and dictionaries here, which
        /// Unity's JsonUtility does not serialize.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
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
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };

        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}

namespace UnityEngine
{
    // Progress climbs to 0.9 over frames; the scene opens once allowSceneActivation is true.
    public class AsyncOperation
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
