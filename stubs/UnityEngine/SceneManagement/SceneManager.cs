// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built in code by the start program (SceneManager.Builder).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string sceneName;
        internal int index;

        public string name
        {
            get { return sceneName; }
        }

        public int buildIndex
        {
            get { return index; }
        }

        public string path
        {
            get { return sceneName == null ? "" : "Assets/Scenes/" + sceneName + ".unity"; }
        }

        public bool isLoaded
        {
            get { return sceneName != null; }
        }

        public bool IsValid()
        {
            return sceneName != null;
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in Engine.Roots())
            {
                if (!go.dontDestroyOnLoad)
                {
                    result.Add(go);
                }
            }
            return result.ToArray();
        }

        public override string ToString()
        {
            return sceneName;
        }
    }

    public static class SceneManager
    {
        // Non-Unity: builds the objects of the named scene (the start program registers its scene builders here).
        public static Action<string> Builder;

        private static string activeName = "Main";
        private static readonly List<string> known = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static int sceneCount
        {
            get { return 1; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return known.Count; }
        }

        internal static void ResetScene()
        {
            activeName = "Main";
        }

        private static Scene Make(string name)
        {
            Scene s = new Scene();
            s.sceneName = name;
            if (!known.Contains(name))
            {
                known.Add(name);
            }
            s.index = known.IndexOf(name);
            return s;
        }

        public static Scene GetActiveScene()
        {
            return Make(activeName);
        }

        public static Scene GetSceneByName(string name)
        {
            return name == activeName ? Make(name) : new Scene();
        }

        // Destroys every live root object (except DontDestroyOnLoad ones), then builds the scene; called during a
        // frame it happens at the end of that frame.
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.RequestSceneLoad(sceneName);
                return;
            }
            Build(sceneName, mode);
        }

        internal static void DoLoad(string sceneName)
        {
            Scene old = GetActiveScene();
            Engine.UnloadScene();
            if (sceneUnloaded != null)
            {
                sceneUnloaded(old);
            }
            activeName = sceneName;
            Time.levelLoadTime = Time.timeValue;
            Build(sceneName, LoadSceneMode.Single);
        }

        private static void Build(string sceneName, LoadSceneMode mode)
        {
            if (Builder != null)
            {
                try
                {
                    Builder(sceneName);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no scene builder is registered.");
            }
            if (sceneLoaded != null)
            {
                sceneLoaded(Make(sceneName), mode);
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < known.Count)
            {
                LoadScene(known[sceneBuildIndex]);
            }
            else
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
