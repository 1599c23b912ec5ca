// Stand-in only (no Unity counterpart): the frame driver for the host and tests.
namespace UnityEngine
{
    public static class StandIn
    {
        // One frame: time advances; pending scene loads run; Start; FixedUpdate and triggers; Update; invokes; coroutines; LateUpdate;
        // end-of-frame coroutines; destroyed objects go.
        public static void Frame(float seconds = 0.02f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.m_unscaledTime += seconds;
            float dt = seconds * Time.timeScale;
            Time.deltaTime = dt;
            Time.m_time += dt;
            SceneManagement.SceneManager.RunPending();
            Runtime.RunStarts();
            double now = Time.m_time;
            while (Time.m_fixedTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                Time.m_fixedTime += Time.fixedDeltaTime;
                Time.m_time = Time.m_fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Runtime.Broadcast("FixedUpdate");
                Runtime.RunTriggers();
                Runtime.RunCoroutines(2);
            }
            Time.m_time = now;
            Time.deltaTime = dt;
            Runtime.Broadcast("Update");
            Runtime.RunInvokes();
            Runtime.RunCoroutines(0);
            Runtime.Broadcast("LateUpdate");
            Runtime.RunCoroutines(1);
            Runtime.RunDestroys();
        }

        // The pending Starts, which Unity runs before a frame's input is read.
        public static void RunStarts()
        {
            Runtime.RunStarts();
        }

        // Destroys every live object (kept ones too), clears pending loads, resets Time.
        public static void Reset()
        {
            Runtime.Clear();
            SceneManagement.SceneManager.Reset();
            Time.Reset();
            Screen.Reset();
            PlayerPrefs.Reset();
        }

        // A live scene object by path "root/child/..." (inactive ones too; kept objects too), else null.
        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (Transform root in Runtime.roots.ToArray())
            {
                if (root.m_go.m_asset || root.m_go.m_destroyed || root.m_go.m_name != parts[0]) continue;
                Transform t = parts.Length == 1 ? root : root.Find(parts[1]);
                if (t != null) return t.m_go;
            }
            return null;
        }

        // Stand-in only: a prefab (asset) root: not in any scene, so its components get no messages until copied by Instantiate.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_asset = true;
            return go;
        }

        // Stand-in only: whether the scene (or a prefab) holds this component, rather than the game's code adding it at run time.
        public static bool FromScene(Component component)
        {
            return component.m_fromScene;
        }

        // Stand-in only: the app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            Runtime.Broadcast("OnApplicationPause", paused);
            Runtime.Broadcast("OnApplicationFocus", !paused);
        }
    }
}
