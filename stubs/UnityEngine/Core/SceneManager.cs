// Stand-in for Unity's UnityEngine.SceneManagement (engine): a scene is the builder the host registered under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity's LoadSceneMode also has Additive; here Single is the only mode, and every load
    /// replaces the scene.
    /// </summary>
    public enum LoadSceneMode { Single = 0 }

    /// <summary>
    /// Unity's Scene has more members, such as buildIndex and isLoaded; in this stub it holds only
    /// a name.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
        static string activeScene;

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Stand-in only: the host registers one builder per scene.
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetActiveScene() { return new Scene(activeScene); }

        public static void LoadScene(string sceneName) { Queue(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName); }

        static AsyncOperation Queue(string sceneName)
        {
            if (sceneName == null || !builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        // At the start of a frame: a queued load goes to 0.9, then is done once its activation is allowed.
        internal static void RunPending()
        {
            while (pending.Count > 0)
            {
                AsyncOperation op = pending[0].Value;
                op.progress = 0.9f;
                if (!op.allowSceneActivation) return;
                string sceneName = pending[0].Key;
                pending.RemoveAt(0);
                Load(sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        // Every load is single: the roots not kept by DontDestroyOnLoad go first.
        static void Load(string sceneName)
        {
            foreach (Transform t in Runtime.roots.ToArray())
                if (!t.m_go.m_keep && !t.m_go.m_asset) Runtime.DestroyNow(t.m_go);
            activeScene = sceneName;
            List<Transform> before = new List<Transform>(Runtime.roots);
            Runtime.suspend++;
            try { builders[sceneName](); }
            finally { Runtime.suspend--; }
            foreach (Transform t in Runtime.roots.ToArray())
                if (!before.Contains(t)) Runtime.Activate(t.m_go);
            if (sceneLoaded != null)
                foreach (UnityEngine.Events.UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
                {
                    try { handler(new Scene(sceneName), LoadSceneMode.Single); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        internal static void Reset()
        {
            pending.Clear();
            activeScene = null;
        }
    }
}
