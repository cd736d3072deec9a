// Stand-in for Unity's scene loading: the host registers a builder per scene index in
// Engine.Scenes; an asynchronous load rises to 0.9 and waits for allowSceneActivation.

namespace UnityEngine
{
    public sealed class AsyncOperation
    {
        internal int sceneIndex;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.loading = new AsyncOperation { sceneIndex = sceneBuildIndex };
            return Engine.loading;
        }
    }
}
