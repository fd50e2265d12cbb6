// Stand-in for Unity's Resources: registered loaders (prefabs), text files under <output>/Resources/, else blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> loaders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Registers what Load(path) returns (called once, the result is cached).</summary>
        public static void Register(string path, Func<Object> loader)
        {
            loaders[path] = loader;
            cache.Remove(path);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (loaders.TryGetValue(path, out Func<Object> loader))
            {
                if (!cache.TryGetValue(path, out Object o) || o == null)
                {
                    o = loader();
                    cache[path] = o;
                }
                if (type.IsInstanceOfType(o)) return o;
                if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            // With no registered loader and no text file, this still returns a cached blank object
            // of the requested type. Unity's Resources.Load returns null for a missing asset; here
            // only a missing TextAsset gives null.
            string key = type.FullName + ":" + path;
            if (!cache.TryGetValue(key, out Object placeholder) || placeholder == null)
            {
                placeholder = Placeholder(path, type);
                cache[key] = placeholder;
            }
            return placeholder;
        }

        // 没有这个资源时的空白替代品
        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return Engine.Prefab(name, null);
            if (typeof(Component).IsAssignableFrom(type))
            {
                return Engine.Prefab(name, go => go.AddComponent(type)).GetComponent(type);
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4) { name = name };
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }
}
