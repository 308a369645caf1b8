// Stand-in for UnityEngine.Resources: assets under UnityEngine.StandIn.Engine.ResourcesRoot. TextAssets come from text
// files; prefabs and ScriptableObjects are placeholders shaped by <path>.json; other assets are blanks named like the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)LoadAsset(path, typeof(T));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Engine.ResourcesRoot, path.Trim('/'));
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            bool text = typeof(T) == typeof(TextAsset);
            bool json = typeof(T) == typeof(GameObject) || typeof(ScriptableObject).IsAssignableFrom(typeof(T));
            IEnumerable<string> names = Directory.GetFiles(folder)
                .Where(f => !json || Path.GetExtension(f) == ".json")
                .Where(f => !text || TextExtensions.Contains(Path.GetExtension(f)))
                .Select(f => Path.GetFileNameWithoutExtension(f))
                .Distinct()
                .OrderBy(n => n, StringComparer.Ordinal);
            var found = new List<T>();
            foreach (string name in names)
            {
                var asset = LoadAsset(path.Trim('/') + "/" + name, typeof(T)) as T;
                if (asset != null)
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        internal static void Forget()
        {
            s_Cache.Clear();
        }

        internal static Object LoadAsset(string path, Type type)
        {
            path = path.Trim('/');
            string key = type.FullName + ":" + path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            Engine.s_AssetMode++;
            try
            {
                asset = Create(path, type);
            }
            finally
            {
                Engine.s_AssetMode--;
            }
            s_Cache[key] = asset;
            if (asset is ScriptableObject)
            {
                Messages.Call(asset, "Awake");
                Messages.Call(asset, "OnEnable");
            }
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object))
            {
                // A plain Object reference to a prefab loads the prefab's GameObject, as Unity's main asset.
                type = File.Exists(Path.Combine(Engine.ResourcesRoot, path + ".json")) ? typeof(GameObject) : typeof(TextAsset);
            }
            if (type == typeof(TextAsset))
            {
                foreach (string ext in TextExtensions)
                {
                    string file = Path.Combine(Engine.ResourcesRoot, path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(name, File.ReadAllBytes(file));
                    }
                }
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(name);
                JsonSpec.ApplyFile(prefab, path);
                return type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            // Any other concrete type gets a blank, named and cached instance even with no file at
            // the path, where Unity's Resources.Load gives null for a missing asset.
            var created = (Object)Activator.CreateInstance(type, true);
            created.name = name;
            if (created is ScriptableObject)
            {
                Placeholders.Fill(created);
                using (JsonDocument doc = JsonSpec.Read(path))
                {
                    if (doc != null)
                    {
                        JsonSpec.ApplyFields(created, doc.RootElement, null);
                    }
                }
            }
            return created;
        }
    }
}
