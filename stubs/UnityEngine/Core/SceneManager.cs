// Stand-in for Unity's UnityEngine.SceneManagement (engine): a scene is the builder the host registered under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }

        public string name { get { return SceneManager.Info(m_Handle)?.name; } }
        public int buildIndex { get { SceneManager.SceneInfo i = SceneManager.Info(m_Handle); return i != null ? i.buildIndex : -1; } }
        public bool isLoaded { get { SceneManager.SceneInfo i = SceneManager.Info(m_Handle); return i != null && i.loaded; } }
        public bool IsValid() { return SceneManager.Info(m_Handle) != null; }
        public int handle { get { return m_Handle; } }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in Runtime.roots)
                if (!t.m_go.m_destroyed && !t.m_go.m_asset && t.m_go.m_scene == m_Handle) list.Add(t.m_go);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        internal sealed class SceneInfo
        {
            public string name;
            public int buildIndex;
            public bool loaded;
        }

        sealed class Pending
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op;
        }

        static readonly List<string> names = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
        static readonly List<Pending> pending = new List<Pending>();
        static int nextHandle;

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Stand-in only: the host registers one builder per scene; the order gives the build index.
        public static void Register(string sceneName, Action build)
        {
            if (!builders.ContainsKey(sceneName)) names.Add(sceneName);
            builders[sceneName] = build;
        }

        static readonly SceneInfo keptScene = new SceneInfo { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };

        internal static SceneInfo Info(int handle)
        {
            if (handle == -1) return keptScene;
            SceneInfo i;
            return scenes.TryGetValue(handle, out i) ? i : null;
        }

        public static int sceneCountInBuildSettings { get { return names.Count; } }
        public static Scene GetActiveScene() { return new Scene(Runtime.activeSceneHandle); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(NameOf(sceneBuildIndex), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(NameOf(sceneBuildIndex), mode); }

        static string NameOf(int index) { return index >= 0 && index < names.Count ? names[index] : null; }

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            pending.Add(new Pending { name = sceneName, mode = mode, op = op });
            return op;
        }

        // At the start of a frame: a queued load goes to 0.9, then is done once its activation is allowed.
        internal static void RunPending()
        {
            while (pending.Count > 0)
            {
                Pending p = pending[0];
                p.op.m_progress = 0.9f;
                if (!p.op.allowSceneActivation) return;
                pending.RemoveAt(0);
                Load(p.name, p.mode);
                p.op.Finish();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Transform t in Runtime.roots.ToArray())
                    if (!t.m_go.m_keep && !t.m_go.m_asset) Runtime.DestroyNow(t.m_go);
                foreach (SceneInfo old in scenes.Values) old.loaded = false;
                scenes.Clear();
                Time.m_sinceLevelLoad = 0;
            }
            int handle = ++nextHandle;
            scenes[handle] = new SceneInfo { name = sceneName, buildIndex = names.IndexOf(sceneName), loaded = true };
            int previous = Runtime.activeSceneHandle;
            Runtime.activeSceneHandle = handle;
            List<Transform> before = new List<Transform>(Runtime.roots);
            Runtime.suspend++;
            try { builders[sceneName](); }
            finally { Runtime.suspend--; }
            foreach (Transform t in Runtime.roots.ToArray())
                if (!before.Contains(t)) Runtime.Activate(t.m_go);
            if (mode == LoadSceneMode.Additive) Runtime.activeSceneHandle = previous;
            if (sceneLoaded != null)
                foreach (UnityEngine.Events.UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
                {
                    try { handler(new Scene(handle), mode); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        internal static void Reset()
        {
            pending.Clear();
            scenes.Clear();
            Runtime.activeSceneHandle = 0;
        }
    }
}
