// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene queues the load, which EngineHost carries out at the
// end of the frame from the scene table the host fills (EngineHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.QueueLoad(sceneName, mode); }
    }
}
