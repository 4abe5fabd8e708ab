using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour
{
    public static SceneManagerScript instance;

    //str containing the level to load inilial value, should be changed from the level seleector scene
    public string sceneToLoad;
    public GameObject fader;


    // enum for the different game scenes
    public enum ScenesEnum { Menu, MainScene, LevelSelectorScene }

    void Awake()
    {
        MakeSingleton();
    }

    // instantiate the current instance
    private void MakeSingleton()
    {
        if (instance != null)
            Destroy(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void LoadLevelSelector() {
        SceneManager.LoadScene(ScenesEnum.LevelSelectorScene.ToString());
    }

    public void LoadScene(string strScene) {

        if(strScene.Equals(string.Empty)) {
            SceneManager.LoadScene(sceneToLoad);
        }
        else {
            SceneManager.LoadScene(strScene);
        }

    }

    private IEnumerator FadeInOut(string strScene, bool fade) {
        if (fade) {
            fader.SetActive(true);
            yield return new WaitForSeconds(3f);
            fader.SetActive(false);
        }

        SceneManager.LoadScene(strScene);
    }
}
