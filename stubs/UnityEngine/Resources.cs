// Stand-in for Unity's Resources folder: Resources/<path>.txt loads as a TextAsset; Resources/<path>.prefab
// is a blank placeholder GameObject whose lines name the engine components it carries (an empty file is a
// bare object). Anything else is not there, and loads as null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// Only a TextAsset or a GameObject can load; Unity's Resources.Load also returns sprites,
        /// audio clips and other asset types.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) asset = LoadText(path);
            if (asset == null && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) asset = LoadPrefab(path);
            return asset;
        }

        static Object LoadText(string path)
        {
            string file = Path.Combine(Root, path + ".txt");
            if (cache.TryGetValue(file, out Object found)) return found;
            if (!File.Exists(file)) return null;
            var asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            cache[file] = asset;
            return asset;
        }

        static Object LoadPrefab(string path)
        {
            string file = Path.Combine(Root, path + ".prefab");
            if (cache.TryGetValue(file, out Object found) && found) return found;
            if (!File.Exists(file)) return null;
            var prefab = new GameObject(Path.GetFileName(path)) { isAsset = true };
            foreach (string line in File.ReadAllLines(file))
            {
                string typeName = line.Trim();
                if (typeName.Length == 0) continue;
                Type type = typeof(Object).Assembly.GetType("UnityEngine." + typeName);
                if (type == null) throw new InvalidDataException(file + ": no engine component " + typeName);
                prefab.AddComponentSilently(type);
            }
            cache[file] = prefab;
            return prefab;
        }
    }

    /// <summary>
    /// Unity's TextAsset also offers bytes; this one has only text.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
