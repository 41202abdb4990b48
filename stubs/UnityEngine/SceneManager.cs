// Stand-in for the Unity engine: scenes. There are no scene files: loading a scene makes an empty
// scene, destroys (single mode) every object not kept by DontDestroyOnLoad, and raises sceneLoaded,
// which a host handles to create that scene's objects. A load asked for during a frame happens at
// its end, as in the engine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Keeps the loaded scenes in a static list and runs queued loads through Load. Load raises
    /// sceneLoaded while sceneForNewObjects points at the new scene, so objects a handler creates
    /// go into that scene.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal SceneInfo info;

        internal Scene(string name, int buildIndex) { info = new SceneInfo { name = name, buildIndex = buildIndex }; }

        public string name { get { return info == null ? null : info.name; } }
        public int buildIndex { get { return info == null ? -1 : info.buildIndex; } }
        public bool isLoaded { get { return info != null && info.loaded; } }
        public bool IsValid() { return info != null; }

        public GameObject[] GetRootGameObjects()
        {
            SceneInfo self = info;
            return EngineHost.LiveObjects().Where(g => g.transform.parent == null && g.sceneField.info == self).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.info == b.info; }
        public static bool operator !=(Scene a, Scene b) { return a.info != b.info; }
        public override bool Equals(object obj) { return obj is Scene s && s.info == info; }
        public override int GetHashCode() { return info == null ? 0 : info.GetHashCode(); }
    }

    internal class SceneInfo
    {
        public string name;
        public int buildIndex;
        public bool loaded;
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene> { NewLoaded("", -1) };
        static readonly Queue<KeyValuePair<Scene, LoadSceneMode>> queue = new Queue<KeyValuePair<Scene, LoadSceneMode>>();
        static Scene active = loaded[0];
        static Scene? loading;

        internal static readonly Scene dontDestroyScene = NewLoaded("DontDestroyOnLoad", -1);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static Scene sceneForNewObjects { get { return loading ?? active; } }

        static Scene NewLoaded(string name, int buildIndex)
        {
            var scene = new Scene(name, buildIndex);
            scene.info.loaded = true;
            return scene;
        }

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneAt(int index) { return loaded[index]; }
        public static Scene GetSceneByName(string name) { return loaded.FirstOrDefault(s => s.name == name); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene;
            return true;
        }

        public static Scene CreateScene(string sceneName)
        {
            Scene scene = NewLoaded(sceneName, -1);
            loaded.Add(scene);
            return scene;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene) { go.transform.root.gameObject.sceneField = scene; }

        public static void LoadScene(string sceneName) { Request(sceneName, -1, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { Request(null, sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Request(sceneName, -1, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Request(null, sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Request(sceneName, -1, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Request(sceneName, -1, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Request(null, sceneBuildIndex, LoadSceneMode.Single); }

        /// <summary>A scene asked for by build index is named by that index, as there is no build list.</summary>
        internal static AsyncOperation Request(string name, int buildIndex, LoadSceneMode mode)
        {
            // Any name or index makes a scene here, unlike Unity, which logs an error and loads
            // nothing for a scene missing from the build settings.
            var scene = new Scene(name ?? buildIndex.ToString(), buildIndex);
            var op = new AsyncOperation();
            op.done = () => scene.isLoaded;
            queue.Enqueue(new KeyValuePair<Scene, LoadSceneMode>(scene, mode));
            // Outside a frame the load finishes inside this call, even for LoadSceneAsync, while
            // Unity never completes a load in the call that asks for it.
            if (!EngineHost.inFrame) ProcessQueue();
            return op;
        }

        internal static void ProcessQueue()
        {
            while (queue.Count > 0)
            {
                var request = queue.Dequeue();
                Load(request.Key, request.Value);
            }
        }

        static void Load(Scene scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in EngineHost.LiveObjects())
                    if (go.transform.parent == null && go.sceneField != dontDestroyScene) EngineHost.DestroyNow(go);
                foreach (Scene old in loaded) old.info.loaded = false;
                loaded.Clear();
                Time.timeSinceLevelLoad = 0f;
            }
            scene.info.loaded = true;
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            loading = scene;
            try
            {
                if (sceneLoaded != null) sceneLoaded(scene, mode);
            }
            finally
            {
                loading = null;
            }
            EngineHost.Broadcast("OnLevelWasLoaded", scene.buildIndex, true);
        }

        public static bool UnloadScene(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (!scene.IsValid()) return false;
            foreach (GameObject go in scene.GetRootGameObjects()) EngineHost.Destroy(go);
            scene.info.loaded = false;
            loaded.Remove(scene);
            if (active == scene && loaded.Count > 0) active = loaded[0];
            return true;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unloads at once and returns an operation that is already done, while Unity unloads
            // over later frames.
            UnloadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
