// Stand-in for the Unity engine: Resources. Load returns what the host registered, else a blank asset of the
// asked type for a file under Resources.Folder with that path (extension dropped), else null.
// A GameObject given to Register leaves the scene and becomes a prefab asset (no updates, not found by Find).
// Build a prefab with its root inactive so that Awake does not run at build time: the asset is stored active,
// as a prefab is, and its clones wake up when Instantiate creates them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> s_Blank = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, string> s_Files;
        static string s_Folder, s_IndexedFolder;

        /// <summary>Folder of placeholder files. Default: env LUDO_RESOURCES, else the first "Resources" folder found
        /// walking up from the current directory, then from the application's base directory.</summary>
        public static string Folder
        {
            get
            {
                if (s_Folder != null) return s_Folder;
                string env = Environment.GetEnvironmentVariable("LUDO_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_Folder = env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "Resources");
                        if (Directory.Exists(p)) return s_Folder = p;
                    }
                return s_Folder = "";
            }
            set { s_Folder = value; }
        }

        public static void Register(string path, Object asset)
        {
            path = Norm(path);
            if (asset is GameObject go) MakeAsset(go);
            if (asset != null && string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
            s_Registered[path] = asset;
        }
        static void MakeAsset(GameObject root)
        {
            var list = new List<GameObject>();
            EngineLoop.Collect(root.transform, list);
            if (root.transform.parent != null) root.transform.m_Parent.m_Children.Remove(root.transform);
            root.transform.m_Parent = null;
            foreach (GameObject g in list) { g.m_IsAsset = true; EngineLoop.Unregister(g); }
            root.m_ActiveSelf = true;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = Norm(path);
            Type type = systemTypeInstance ?? typeof(Object);
            if (s_Registered.TryGetValue(path, out Object reg) && Object.Alive(reg))
            {
                if (type.IsInstanceOfType(reg)) return reg;
                if (reg is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
                return null;
            }
            string file = FindFile(path);
            if (file == null) return null;
            string key = path + "|" + type.FullName;
            if (s_Blank.TryGetValue(key, out Object blank)) return blank;
            blank = MakeBlank(type, file);
            if (blank != null) { blank.name = Path.GetFileNameWithoutExtension(file); s_Blank[key] = blank; }
            return blank;
        }

        static Object MakeBlank(Type type, string file)
        {
            if (type == typeof(Object))
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".png": case ".jpg": case ".jpeg": case ".psd": case ".tga": case ".tif": case ".bmp": case ".exr": type = typeof(Texture2D); break;
                    case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff": type = typeof(AudioClip); break;
                    case ".prefab": type = typeof(GameObject); break;
                    case ".mat": type = typeof(Material); break;
                    default: type = typeof(TextAsset); break;
                }
            }
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            if (type == typeof(AudioClip)) return AudioClip.Create("", 44100, 1, 44100, false);
            if (type == typeof(GameObject)) return new GameObject("", typeof(Transform), true);
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file));
            if (type == typeof(Material)) return new Material(Shader.Find("Standard"));
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return ScriptableObject.CreateInstance(type);
            return null;
        }

        static string FindFile(string path)
        {
            string folder = Folder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return null;
            if (s_Files == null || s_IndexedFolder != folder)
            {
                s_Files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                s_IndexedFolder = folder;
                foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                    string rel = Norm(Path.GetRelativePath(folder, f));
                    int dot = rel.LastIndexOf('.');
                    if (dot > rel.LastIndexOf('/')) rel = rel.Substring(0, dot);
                    // When two files share a path apart from their extension, the first one listed
                    // is kept whatever type is asked for. Unity picks the file whose asset matches
                    // the requested type.
                    if (!s_Files.ContainsKey(rel)) s_Files[rel] = f;
                }
            }
            return s_Files.TryGetValue(path, out string file) ? file : null;
        }

        static string Norm(string p) => p.Replace('\\', '/').Trim().Trim('/');

        /// <summary>
        /// Nothing is freed, and the returned operation is already complete. In Unity the operation
        /// finishes on a later frame and unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }
}
