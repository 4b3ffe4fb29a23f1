// Stand-in for the Unity engine (UnityEngine): Resources, AssetBundle, WWW and asset types. The project ships no
// art: a prefab comes back as a blank placeholder GameObject named as the asset (carrying the game's script of
// that name if there is one); text assets are real files read from the game's Resources folder; textures,
// sounds, materials and shaders are blank objects with the asked name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction, IAsyncDone
    {
        /// <summary>
        /// Every operation is finished as soon as it is made, with progress 1, unlike Unity, where
        /// loading runs over later frames.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public int priority { get; set; }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    public class TextAsset : Object
    {
        internal string m_Text = "";
        internal byte[] m_Bytes = new byte[0];
        public TextAsset() { }
        public string text { get { return m_Text; } }
        public override string ToString() { return m_Text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Assets.Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance) { return Assets.Load(path, systemTypeInstance); }

        public static T Load<T>(string path) where T : Object { return Assets.Load(path, typeof(T)) as T; }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { m_Asset = Assets.Load(path, type) }; }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        /// <summary>
        /// Only text files directly in the folder come back, unlike Unity, which also returns the
        /// folder's other assets; an asked type that is not a text asset gives an empty array.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return Assets.LoadAll(path, systemTypeInstance); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).OfType<T>().ToArray(); }

        /// <summary>
        /// Nothing is freed here, unlike Unity, which unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Assets.Placeholder("bundle:" + name + ":main", Assets.LastPart(name), typeof(GameObject)); } }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type) { return Assets.Placeholder("bundle:" + this.name + ":" + name, Assets.LastPart(name), type); }




        public Object[] LoadAll() { return new[] { mainAsset }; }

        public Object[] LoadAll(Type type) { return LoadAll().Where(type.IsInstanceOfType).ToArray(); }

        /// <summary>
        /// Every name is reported as present, unlike Unity, which answers true only for assets the
        /// bundle holds.
        /// </summary>
        public bool Contains(string name) { return true; }

        /// <summary>
        /// The bundle stays loaded; Unity frees it, and its loaded assets too when the argument is
        /// true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }




    }

    // No network: a WWW finishes at once; a local file's text is read, a bundle is a blank placeholder bundle.
    public sealed class WWW : IDisposable, IAsyncDone
    {
        readonly string m_Url;

        public WWW(string url) { m_Url = url ?? ""; }

        /// <summary>
        /// The version is ignored and nothing is cached; the result is a plain WWW for the url.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get { return m_Url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        /// <summary>
        /// Error is null even when the file is missing, which leaves bytes empty, unlike Unity's
        /// WWW, which reports a failed load in error.
        /// </summary>
        public string error { get { return null; } }

        string LocalPath { get { return m_Url.StartsWith("file://") ? m_Url.Substring(7) : m_Url; } }

        public byte[] bytes { get { try { return File.Exists(LocalPath) ? File.ReadAllBytes(LocalPath) : new byte[0]; } catch (Exception) { return new byte[0]; } } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null) m_Bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(LocalPath) };
                return m_Bundle;
            }
        }

        AssetBundle m_Bundle;


        public void Dispose() { }
    }

    internal static class Assets
    {
        static string s_Root;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };

        internal static void Clear() { s_Cache.Clear(); }

        internal static string ResourcesRoot
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return s_Root = env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string src = Path.Combine(d.FullName, "src", "Resources");
                        if (Directory.Exists(src)) return s_Root = src;
                    }
                }
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string res = Path.Combine(d.FullName, "Resources");
                        if (Directory.Exists(res)) return s_Root = res;
                    }
                }
                return s_Root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
            set { s_Root = value; }
        }

        internal static string LastPart(string path)
        {
            if (string.IsNullOrEmpty(path)) return "";
            string p = path.Replace('\\', '/').TrimEnd('/');
            int i = p.LastIndexOf('/');
            return i < 0 ? p : p.Substring(i + 1);
        }

        static string FindTextFile(string path)
        {
            string basePath = Path.Combine(ResourcesRoot, path.Replace('\\', '/'));
            foreach (string ext in s_TextExtensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }

        internal static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (type == null) type = typeof(Object);
            if (type == typeof(Object) || typeof(TextAsset).IsAssignableFrom(type))
            {
                string key = "text:" + path;
                Object cached;
                if (s_Cache.TryGetValue(key, out cached)) return cached;
                string file = FindTextFile(path);
                if (file != null)
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    string text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
                    TextAsset ta = new TextAsset { m_Text = text, m_Bytes = bytes };
                    ta.name = LastPart(path);
                    s_Cache[key] = ta;
                    return ta;
                }
                if (type != typeof(Object)) return null;
            }
            // A path with no file still gives a placeholder here, unlike Unity, where
            // Resources.Load returns null for a missing asset.
            if (type == typeof(Object))
                type = EngineHost.TextureFolders.Exists(folder => path.StartsWith(folder)) ? typeof(Texture2D) : typeof(GameObject);
            return Placeholder("res:" + path, LastPart(path), type);
        }

        internal static Object[] LoadAll(string path, Type type)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(ResourcesRoot, (path ?? "").Replace('\\', '/'));
            if (Directory.Exists(dir) && (type == typeof(Object) || typeof(TextAsset).IsAssignableFrom(type)))
            {
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (!s_TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant())) continue;
                    string rel = (path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(file)).TrimStart('/');
                    Object o = Load(rel, typeof(TextAsset));
                    if (o != null) found.Add(o);
                }
            }
            return found.ToArray();
        }

        // One blank asset per path and type, as the engine hands out the same asset on each load.
        internal static Object Placeholder(string key, string name, Type type)
        {
            key = type.FullName + "|" + key;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
            Object asset;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                go.m_Placeholder = true;
                Type script = TypeFinder.Find(name, typeof(MonoBehaviour));
                if (script != null) go.AddComponent(script);
                int res = key.IndexOf("|res:");
                if (res >= 0) PrefabData.Apply(go, key.Substring(res + 5));
                asset = go;
                if (typeof(Component).IsAssignableFrom(type)) asset = go.GetOrMake(type);
            }
            else if (type.IsAbstract || type == typeof(Object) || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = ScriptableObject.CreateInstance(type);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            if (asset != null) asset.name = name;
            s_Cache[key] = asset;
            return asset;
        }
    }
}
