// Stand-in for the Unity engine's SceneManager and AsyncOperation: a load unloads the current
// scene's objects and builds the named scene from the host's builder at the end of the frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.requestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.requestScene(sceneName); }
        public static void LoadScene(string sceneName) { Engine.requestScene(sceneName); }
    }
}
