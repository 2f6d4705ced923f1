// Stands in for UnityEngine.Resources, ResourceRequest, TextAsset and ScriptableObject: text assets read from <program folder>/Resources/<path>.*,
// anything else a blank placeholder of the asked type (untyped: a GameObject prefab template named after the path).
// Host-facing (not in Unity): Resources.RegisterAsset(path, asset) - an asset built in code that Load/LoadAsync return for that path (a GameObject becomes a prefab template);
// Resources.RegisterAssetType(folder, type) - what kind of art an untyped load below that folder gives (e.g. "Audio/" -> AudioClip) instead of a GameObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        TextAsset() { m_Bytes = new byte[0]; }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), true);
            CoreMessages.Send(o, "Awake", null, false);
            CoreMessages.Send(o, "OnEnable", null, false);
            return o;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_FolderTypes = new Dictionary<string, Type>();

        /// <summary>Host entry: an untyped load of a path starting with the folder gives a blank placeholder of this type.</summary>
        public static void RegisterAssetType(string folder, Type type) { s_FolderTypes[folder] = type; }

        static Type FolderType(string path)
        {
            Type best = null;
            int bestLength = -1;
            foreach (KeyValuePair<string, Type> pair in s_FolderTypes)
                if (path.StartsWith(pair.Key, StringComparison.Ordinal) && pair.Key.Length > bestLength) { best = pair.Value; bestLength = pair.Key.Length; }
            return best;
        }

        /// <summary>Host entry: what Load returns for the path (when the asked type fits), before files and placeholders.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) PlayerLoopStandIn.MarkAsPrefab(go);
            s_Registered[path] = asset;
        }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The same object again for the same path and type, as Unity does while it stays loaded.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Object registered;
            if (s_Registered.TryGetValue(path, out registered) && !Object.IsNull(registered)
                && (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(registered))) return registered;
            string key = path + "|" + (systemTypeInstance != null ? systemTypeInstance.FullName : "");
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset) && !Object.IsNull(asset)) return asset;
            asset = Create(path, systemTypeInstance);
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        static Object Create(string path, Type type)
        {
            string file = FindFile(path);
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
            {
                TextAsset text = new TextAsset(File.ReadAllBytes(file));
                text.name = Path.GetFileName(path);
                return text;
            }
            if ((type == null || type == typeof(Object)) && file == null) type = FolderType(path);
            if (type == null || type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path), true);
                return prefab;
            }
            if (type == typeof(TextAsset) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
            Object placeholder = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (Object)Activator.CreateInstance(type, true)
                : (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }

        /// <summary>Stand-in: loaded at once; the request reports done.</summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest r = new ResourceRequest();
            r.m_Asset = Load(path, null);
            r.m_IsDone = true;
            return r;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (Object.IsNull(assetToUnload)) return;
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> pair in s_Loaded) if (ReferenceEquals(pair.Value, assetToUnload)) keys.Add(pair.Key);
            foreach (string k in keys) s_Loaded.Remove(k);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_IsDone = true;
            return op;
        }

        internal static void ResetStandIn()
        {
            s_Loaded.Clear();
            s_Registered.Clear();
            s_FolderTypes.Clear();
        }
    }
}
