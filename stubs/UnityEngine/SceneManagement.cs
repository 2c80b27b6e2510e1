// A plain stand-in for the Unity engine's scene manager. scenesInBuild is not Unity's: the start
// lists there the build's scenes, as Unity's build settings do, and creates each scene's objects
// when sceneLoaded tells it which scene loaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static string[] scenesInBuild = new string[0];
        static readonly List<(Scene, LoadSceneMode)> requested = new List<(Scene, LoadSceneMode)>();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// Carried out at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Array.IndexOf(scenesInBuild, sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build.");
                return;
            }
            requested.Add((new Scene { name = sceneName }, mode));
        }

        internal static void LoadRequested()
        {
            while (requested.Count > 0)
            {
                (Scene scene, LoadSceneMode mode) = requested[0];
                requested.RemoveAt(0);
                if (mode == LoadSceneMode.Single)
                {
                    Engine.Clear();
                    active = scene;
                }
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        internal static void Reset()
        {
            scenesInBuild = new string[0];
            requested.Clear();
            active = default;
            sceneLoaded = null;
        }
    }
}
