/*
 * Button handlers for the gameplay HUD. Pause and resume show or hide the pause menu and pass the
 * matching state name, as a string, to the gameplay controller singleton. Restart reloads the main
 * scene through the scene singleton, and exit sets the playing state before quitting.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{
    public Text levelName;
    public Text Score;
    public Text Target;
    public Text Total;
    public Text TimeText;
    public GameObject PasueMenu;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void GamePause() {
        PasueMenu.active = true;
        GamePlayControllerScript.instance.SetGameState(GamePlayControllerScript.GameState.IS_PAUSED.ToString());
    }

    public void GamePlayAfterPause() {
        PasueMenu.active = false;
        GamePlayControllerScript.instance.SetGameState(GamePlayControllerScript.GameState.IS_PLAYING.ToString());
    }

    public void GameRestart()
    {
        // The enum name is used as the scene name, so the scene must be named MainScene. Loading
        // goes straight through SceneManager with no fade.
        SceneManagerScript.instance.LoadScene(SceneManagerScript.ScenesEnum.MainScene.ToString());
    }

    public void GameExit() {
        PasueMenu.active = false;
        GamePlayControllerScript.instance.SetGameState(GamePlayControllerScript.GameState.IS_PLAYING.ToString());
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

}
