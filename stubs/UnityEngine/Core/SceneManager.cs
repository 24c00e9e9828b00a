// Stand-in for UnityEngine.SceneManagement, written for this project from the game's calls: a scene is
// built by the builder the host registered under its name; loading takes effect at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }

        public string path { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene _active = new Scene { name = "", path = "" };
        private static string _pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var name = Path.GetFileNameWithoutExtension(sceneName ?? "");
            if (!builders.ContainsKey(name))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pending = name;
        }

        internal static void LoadPending()
        {
            if (_pending == null)
                return;
            var name = _pending;
            _pending = null;
            Load(name);
        }

        internal static void Load(string name)
        {
            foreach (var root in Engine.SceneRoots().Where(go => !go.persistent).ToList())
                Engine.DestroyNow(root);
            _active = new Scene { name = name, path = $"Assets/Scenes/{name}.unity" };
            Engine.DeferWake(builders[name]);
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            builders.Clear();
            _active = new Scene { name = "", path = "" };
            _pending = null;
            sceneLoaded = null;
        }
    }
}
