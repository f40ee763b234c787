// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset: text files from the Resources folder, prefabs from the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    using (var reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                        m_Text = reader.ReadToEnd();
                }
                return m_Text;
            }
        }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string s_Root;
        static bool s_RootSearched;

        internal static Func<string, Type, Object> PrefabFactory;

        internal static string Root
        {
            get
            {
                if (s_Root == null && !s_RootSearched)
                {
                    s_RootSearched = true;
                    s_Root = SearchRoot(Directory.GetCurrentDirectory()) ?? SearchRoot(AppContext.BaseDirectory);
                }
                return s_Root;
            }
            set
            {
                s_Root = value;
                s_RootSearched = true;
                s_Cache.Clear();
            }
        }

        static string SearchRoot(string dir)
        {
            for (var d = dir; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
            {
                var candidate = Path.Combine(d, "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        static string FindTextFile(string path)
        {
            var root = Root;
            if (root == null || string.IsNullOrEmpty(path)) return null;
            foreach (var ext in TextExtensions)
            {
                var f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            Object asset;
            if (!s_Cache.TryGetValue(path, out asset) || !asset)
            {
                asset = Find(path, type);
                if ((object)asset != null) s_Cache[path] = asset is Component ? ((Component)asset).gameObject : asset;
            }
            return Convert(asset, type);
        }

        static Object Find(string path, Type type)
        {
            var file = FindTextFile(path);
            if (file != null)
            {
                var t = new TextAsset(File.ReadAllBytes(file));
                t.name = Path.GetFileNameWithoutExtension(file);
                return t;
            }
            if (PrefabFactory != null)
            {
                var made = Engine.WithAssetMode(() => PrefabFactory(path, type));
                if ((object)made != null) return made;
            }
            // When no text file or factory result exists, this stub makes a new empty GameObject
            // named after the last path segment, whereas Unity returns null for a path with no
            // asset.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return Engine.WithAssetMode(() =>
                {
                    var slash = path.LastIndexOf('/');
                    return new GameObject(slash >= 0 ? path.Substring(slash + 1) : path);
                });
            }
            return null;
        }

        // The loaded asset as the requested type: a prefab gives its component for a component type.
        static Object Convert(Object asset, Type type)
        {
            if ((object)asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject;
            if ((object)go == null && asset is Component) go = ((Component)asset).gameObject;
            if ((object)go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            if ((object)go != null && type == typeof(GameObject)) return go;
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            var list = new List<Object>();
            var root = Root;
            if (root == null) return list.ToArray();
            var dir = Path.Combine(root, path ?? "");
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (var f in Directory.GetFiles(dir))
            {
                var ext = Path.GetExtension(f).ToLowerInvariant();
                // Only files with the text extensions above are loaded here, so LoadAll in this
                // stub returns TextAssets only, whereas Unity returns every asset in the folder.
                if (Array.IndexOf(TextExtensions, ext) < 0) continue;
                var rel = (string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/") + Path.GetFileNameWithoutExtension(f);
                var a = Load(rel, typeof(TextAsset));
                if ((object)a != null) list.Add(a);
            }
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if ((object)assetToUnload == null) return;
            // This stub only drops matching entries from its cache and frees nothing else, whereas
            // Unity releases the asset's loaded data from memory.
            foreach (var kv in new List<KeyValuePair<string, Object>>(s_Cache))
                if (ReferenceEquals(kv.Value, assetToUnload)) s_Cache.Remove(kv.Key);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This stub unloads nothing and returns an operation that is already done, whereas
            // Unity unloads unreferenced assets in the background and the operation finishes
            // later.
            return new AsyncOperation { m_IsDone = true };
        }
    }
}
