/*
 * Shows the end-of-level results panel and sends the player on from it. Start sizes the dialog to
 * the canvas, parks the panel above the screen and finds the level, save, ad, parameter and sound
 * objects in the scene, so it must run before either trigger method. triggerLevelCompleted and
 * triggerLevelFailed fill in the texts and star sprites, then slide the panel in. The action
 * button picks retry or advance by reading its own label, and both paths may dispatch an ad signal
 * and return instead of loading scenes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BI.Scenes;
using BI.Localization;

public class LevelResultsScript : MonoBehaviour
{
    public GameObject dialog;
    public Text dialogText;
    public Text buttonText;
    public Text scoreText, resultText, timeText, bestScoreText;
    public Button exitBtn, actionBtn;
    public Image[] starsImages;
    public Sprite[] starsSprites;

    private LevelManager levelManager;
    public ApplicationFocussService applicationFocussService;
    public PlayerSave playerSave;
    public GeneralParametersProvider generalParametersProvider;
    public SoundService soundService;

    void Start ()
    {
        RectTransform canvasRectTransform = transform.parent.GetComponent<RectTransform>();
        Rect rect = canvasRectTransform.rect;

        // Uniform scale equal to three quarters of the canvas width over 400, so a 400-unit-wide
        // dialog spans three quarters of the canvas; a canvas 800 wide gives 600/400 = 1.5.
        dialog.transform.localScale = new Vector2((rect.width*3/4)/400,(rect.width*3/4)/400);

		// Starts 2500 units up, out of view; animateIn moves it to 0 and animateOut back to 2500.
		transform.localPosition = new Vector2(0,2500);
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;

		applicationFocussService = FindObjectOfType(typeof(ApplicationFocussService)) as ApplicationFocussService;
		playerSave = FindObjectOfType(typeof(PlayerSave)) as PlayerSave;
		generalParametersProvider = FindObjectOfType(typeof(GeneralParametersProvider)) as GeneralParametersProvider;
        soundService = FindObjectOfType(typeof(SoundService)) as SoundService;
    }

    public void triggerLevelCompleted()
    {
        levelManager.increaseLevelsPlayedByOne();
        buttonText.text = LocalizationService.GetLocalization("NEXT_LEVEL");
        scoreText.text = "" + GamePlayControllerScript.instance.GetCurrentLevelScore();
        bestScoreText.text = LocalizationService.GetLocalization("BEST_SCORE_TEXT_1") + ": " + playerSave.GetLevelTreeBestScore(levelManager.getCurrentIqLevelIndex(), levelManager.getCurrentLevelIndex()).ToString();
        timeText.text = LocalizationService.GetLocalization("TIME_TEXT_1") + ": " + GamePlayControllerScript.instance.elapsedTime;

        // The star count is stored as the level's result before the sprites are set below.
        int numberOfStars = GamePlayControllerScript.instance.GetCurrentLevelStars();
        levelManager.setPassedLevel(levelManager.getCurrentIqLevelIndex(), levelManager.getCurrentLevelIndex(), numberOfStars);

        // The number of stars shown with starsSprites[1] equals numberOfStars, and the rest use
        // starsSprites[0]. Any other count, including 0, leaves the earlier sprites and result
        // text as they were.
        switch (numberOfStars)
        {
            case 1:
                starsImages[0].sprite = starsSprites[1];
                starsImages[1].sprite = starsSprites[0];
                starsImages[2].sprite = starsSprites[0];
                resultText.text = LocalizationService.GetLocalization("LEVEL_RESULT_1");
                break;
            case 2:
                starsImages[0].sprite = starsSprites[1];
                starsImages[1].sprite = starsSprites[1];
                starsImages[2].sprite = starsSprites[0];
                resultText.text = LocalizationService.GetLocalization("LEVEL_RESULT_2");
                break;
            case 3:
                starsImages[0].sprite = starsSprites[1];
                starsImages[1].sprite = starsSprites[1];
                starsImages[2].sprite = starsSprites[1];
                resultText.text = LocalizationService.GetLocalization("LEVEL_RESULT_3");
                break;
            default:
                break;              
        }

        animateIn();
    }

    public void triggerLevelFailed()
    {
        levelManager.increaseLevelsPlayedByOne();

        // On failure the ad signal is sent at once, before any button is pressed.
        applicationFocussService.tryShowAdSignal.Dispatch(false);

        buttonText.text = LocalizationService.GetLocalization("TRY_AGAIN");
        scoreText.text = GamePlayControllerScript.instance.GetCurrentLevelScore().ToString();

        timeText.text = "Time: " + GamePlayControllerScript.instance.elapsedTime;

        starsImages[0].sprite = starsSprites[0];
        starsImages[1].sprite = starsSprites[0];
        starsImages[2].sprite = starsSprites[0];
        resultText.text = "";
        animateIn();
    }

    public void rightButtonClicked ()
    {
        soundService.PlayButtonClick();

		// The choice rests on the label that the trigger methods set: TRY_AGAIN after a failure,
		// NEXT_LEVEL after a completion.
		if(buttonText.text.Equals(LocalizationService.GetLocalization("TRY_AGAIN")))
		{
			tryAgainClicked();
		} 
		else 
		{
			nextLevelClicked();
		}
    }

    public void exitButtonClicked()
    {
        soundService.PlayButtonClick();
        SceneController.LoadScene("LevelSelector", LoadSceneMode.Single);
    }

    public void nextLevelClicked()
    {

		// When an ad is due, only the signal is sent and no level index is changed, so a later
		// click runs this check again.
		if(applicationFocussService.shouldShowAds(generalParametersProvider))
		{
            applicationFocussService.tryShowAdSignal.Dispatch(false);
			return;
		}

		// At the last level of a tree, play moves to index 0 of the next IQ level; otherwise the
		// index grows by one.
		if (levelManager.getCurrentLevelIndex() == LevelManager.maxTreeLevelIndex) 
		{
			levelManager.setCurrentIqLevel (levelManager.getCurrentIqLevelIndex() + 1);
			levelManager.setCurrentLevelIndex (0);
		}
		else
		{
			levelManager.setCurrentLevelIndex(levelManager.getCurrentLevelIndex()+1);
		}

        // Single mode replaces the loaded scenes with Gameplay, then GameplayUI is added on top of
        // it.
        SceneController.LoadScene("Gameplay", LoadSceneMode.Single);
        SceneController.LoadScene("GameplayUI", LoadSceneMode.Additive);

    }

    public void tryAgainClicked()
    {
		// The same ad check as for the next level, and it also returns before any scene is loaded.
		if(applicationFocussService.shouldShowAds(generalParametersProvider))
		{
            applicationFocussService.tryShowAdSignal.Dispatch(false);
			return;
		}

        SceneController.LoadScene("Gameplay", LoadSceneMode.Single);
        SceneController.LoadScene("GameplayUI", LoadSceneMode.Additive);
    }

    public void cancelButtonClicked()
    {
        animateOut();
    }

    public void animateIn()
    {
        // OutBack overshoots slightly past 0 before it settles, over 0.75 seconds.
        transform.DOLocalMoveY(0, 0.75f).SetEase(Ease.OutBack);
    }

    private void animateOut()
    {
        // Called only from cancelButtonClicked. InBack pulls back slightly before it rises off
        // screen.
        transform.DOLocalMoveY(2500, 0.75f).SetEase(Ease.InBack);
    }
}
