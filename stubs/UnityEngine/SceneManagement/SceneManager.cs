// Stand-in for Unity's UnityEngine.SceneManagement: scenes are not written, so loading one gives an empty scene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = 0 };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Called once by the host after the first scene's objects have had Awake and OnEnable, as Unity does.
        public static void FirstSceneLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

        public static void LoadScene(string sceneName) => Host.Post(() => Load(sceneName, null));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { isDone = false };
            Host.Post(() => Load(sceneName, op));
            return op;
        }

        // Completes a load at the end of the frame: destroys every root not kept by DontDestroyOnLoad, then reports the new scene.
        static void Load(string sceneName, AsyncOperation op)
        {
            Host.DestroyAllNotKept();
            active = new Scene { name = sceneName, buildIndex = -1 };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            op?.Complete();
        }
    }
}
