// Stand-in for Unity's UnityEngine.Resources (engine), written from the game's calls: a file Resources/<path>.* next to
// the running assembly is a TextAsset; else the object the host registered under the path; else null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

        // Stand-in only: the host registers a prefab (or any asset) by path; a GameObject becomes an asset (not in a scene).
        public static void Register(string path, Object obj)
        {
            registered[path] = obj;
            if (obj is GameObject go) go.transform.root.gameObject.m_asset = true;
        }

        public static Object Load(string path)
        {
            TextAsset text = LoadText(path);
            if (text != null) return text;
            Object obj;
            return registered.TryGetValue(path, out obj) && obj ? obj : null;
        }

        static TextAsset LoadText(string path)
        {
            TextAsset t;
            if (texts.TryGetValue(path, out t)) return t;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                {
                    t = new TextAsset(File.ReadAllBytes(file)) { name = name };
                    texts[path] = t;
                    return t;
                }
            return null;
        }
    }
}
