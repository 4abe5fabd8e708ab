 
/*
 * Shows a screen with yes and no answers and links that open the two configured URLs. An answer
 * swaps the main panel for the matching panel, and closing records that the screen was shown and
 * then loads the next scene. Awake fetches the PlayerSave and picks that scene once, so later
 * changes to the onboarding flag are not seen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GDPR : MonoBehaviour {

	private string nextSceneToLoad;
    
    public string ppURL;
    public string tosURL;

    public Image mainPanel;
    public Image yesPanel;
    public Image noPanel; 
    public PlayerSave playerSave;

    public void Awake()
    {
        playerSave = (PlayerSave) FindObjectOfType (typeof(PlayerSave));
        setNextSceneToLoad();
    }
	public void onYesClick () {
        mainPanel.gameObject.SetActive(false);
        yesPanel.gameObject.SetActive(true);
	}

	public void onNoClick () {
        mainPanel.gameObject.SetActive(false);
        noPanel.gameObject.SetActive(true);
	}

    public void OnPPClick ( ) {
        Application.OpenURL(ppURL);
    }

    public void OnTOSClick ( ) {
        Application.OpenURL(tosURL);
    }

    public void onCloseClick () {
        loadNextScene();
    }

	private void setNextSceneToLoad() {
        if(playerSave.isOnboardingDisplayed) {
            nextSceneToLoad = "LevelSelector";
        } else {
            nextSceneToLoad = "OnBoarding";
        }
	}

    private void loadNextScene () {
        // This is set on close, whichever answer panel was used.
        playerSave.isGdprDisplayed = true;
        BI.Scenes.SceneController.LoadScene(nextSceneToLoad);
    }

}
