// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built in code by the start program (SceneManager.Builder).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Non-Unity: builds the objects of the named scene (the start program registers its scene builders here).
        public static Action<string> Builder;

        // Destroys every live root object (except DontDestroyOnLoad ones), then builds the scene; called during a
        // frame it happens at the end of that frame.
        public static void LoadScene(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
        }

        internal static void DoLoad(string sceneName)
        {
            Engine.UnloadScene();
            Build(sceneName);
        }

        private static void Build(string sceneName)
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
        }
    }
}
