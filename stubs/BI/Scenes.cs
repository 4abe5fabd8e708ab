// Stand-in for the maker's scene helper (BI.Scenes): loads a scene through the engine's SceneManager.
using UnityEngine.SceneManagement;

namespace BI.Scenes
{
    public static class SceneController
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneManager.LoadScene(sceneName, mode);
        }
    }
}
