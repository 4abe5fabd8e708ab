/*
 * Steps through paired tutorial and background sprites on each button press, then records
 * onboarding as seen and loads the level selector. Start must run first, since it finds the save
 * and sound objects that showNext uses.
 */
using UnityEngine;
using UnityEngine.UI;
using BI.Scenes;

public class OnBoardingScript : MonoBehaviour {

    #region SerializedFields

    [SerializeField]
    private Image tutorialImage;

    [SerializeField]
    private Sprite[] tutorialSprites;

    [SerializeField]
    private Sprite[] backgrounds;

    [SerializeField]
    private GameObject dialog;

    [SerializeField]
    private Image backgroundImage;

    #endregion SerializedFields

    #region PrivateAttributes

    /// <summary>
    /// Indexes both sprite arrays at once, so backgrounds needs at least as many entries as
    /// tutorialSprites.
    /// </summary>
    private int counter;
    private SoundService soundService;
    private PlayerSave playerSave;

    #endregion PrivateAttributes

    #region PrivateMethods

    private void Start () {
        playerSave = (PlayerSave)FindObjectOfType(typeof(PlayerSave));
        soundService = (SoundService)FindObjectOfType(typeof(SoundService));

        counter = 0;
        Rect rect = transform.parent.GetComponent<RectTransform>().rect;
        // Scales the dialog to three quarters of the parent's width over 400; a width of 800 gives
        // 1.5.
        dialog.transform.localScale = new Vector2(rect.width * 3 / 4 / 400, rect.width * 3 / 4 / 400);
    }

    #endregion PrivateMethods

    #region PublicMethods

    public void showNext()
    {
        soundService.PlayButtonClick();

        // With three sprites, clicks show indices 1 and 2 and the third click finishes; an empty
        // array finishes on the first click.
        if (counter < tutorialSprites.Length - 1) {
            counter++;
            tutorialImage.sprite = tutorialSprites[counter];
            backgroundImage.sprite = backgrounds[counter];
        } else {
            // le joueur a terminé le tuto, il ne le verra plus ;)
            playerSave.isOnboardingDisplayed = true;
            SceneController.LoadScene("LevelSelector", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

    }

    #endregion PublicMethods
}
