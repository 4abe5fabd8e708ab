/*
 * Drives the in-level HUD by copying state held on the GamePlayControllerScript singleton into UI
 * elements every frame: game state, number to match, coins, score, the grid's spawn timer and the
 * running clock. In time-attack mode it also counts matches toward the level's goal and ends the
 * level when the goal is reached. The power-up handlers compare the player's coins against costs
 * stored on the singleton, then either deduct coins and apply an effect or open the coins purchase
 * window. Most flags and counters live on the singleton and are shared with the grid, so Start
 * needs the singleton and its grid to exist already.
 */
using System.Collections;
using BI.Analytics;
using BI.Scenes;
using DG.Tweening;
using Gameplay.Utils;
using UnityEngine;
using UnityEngine.UI;
using static GamePlayControllerScript;

public class GamePlayUIControllerScript : MonoBehaviour
{

    [SerializeField]
    private Text numToMatchText;

    [SerializeField]
    private GameObject userSelectionTimer;

    [SerializeField]
    private GameObject spawnTimers;

    [SerializeField]
    private Image timeImage;

    [SerializeField]
    private Text timerText;

    [SerializeField]
    private Text coinsText;

    [SerializeField]
    private GameObject coinsPanel;

    [SerializeField]
    private GameObject scorePanel;

    [SerializeField]
    private GameObject timeElapsedPanel;

    [SerializeField]
    private Text scoreText;

    [SerializeField]
    private GameObject levelResultDialog;

    [SerializeField]
    private Text summationText;

    [SerializeField]
    private Image summationPowerUpImage;

    [SerializeField]
    private Image slowDownPowerUpImage;

    [SerializeField]
    private Image eliminatePowerUpImage;

    [SerializeField]
    private GameObject calculationSummationView;

    [SerializeField]
    private GameObject powerUpButtonsGroup;

    [SerializeField]
    private GameObject slowDownCover;

    /// <summary>
    /// In all three sprite arrays, index 0 is the sprite for an affordable power-up and index 1 the
    /// sprite for an unaffordable one, so handleCoinsAdditionAndDeduction needs two entries in each
    /// array.
    /// </summary>
    [SerializeField]
    private Sprite[] eliminatePowerUpSprites;

    [SerializeField]
    private Sprite[] slowDownPowerUpSprites;

    [SerializeField]
    private Sprite[] summationPowerUpSprites;

    [SerializeField]
    private Color buttonsBackgroundWhenOff;

    public string elapsedTime = string.Empty;

    private GameObject leftSpawnTimerImage;

    private GameObject rightSpawnTimerImage;

    /// <summary>
    /// Set only in Start, in time-attack mode; it gates the spawn timer fill and the turn counting
    /// in Update.
    /// </summary>
    private bool isTimerEnabled;

    private int timeInSeconds;

    /// <summary>
    /// Both turn counters are floats so their division gives a fraction for the progress bar, e.g.
    /// 3 achieved of 10 required gives a fill of 0.3.
    /// </summary>
    private float NoOfTurnsRequired;

    private float NoOfTurnsAchieved;

    /// <summary>
    /// Accumulates scaled Time.deltaTime while playing, so the clock runs at half speed while
    /// slow-down sets the time scale to 0.5.
    /// </summary>
    private float textTimer;

    private float newFillAmount;

    private IEnumerator coroutine;

    /// <summary>
    /// Cached in Start and used by restartCubesSelection for analytics; the power-up handlers
    /// receive a factory argument instead.
    /// </summary>
    private WindowFactory windowFactory;

    private ShowHideMenuSignal showHideMenuSignal;

    // Use this for initialization
    void Start()
    {

        // FindObjectOfType returns the first active WindowFactory in the scene, or null if there
        // is none.
        windowFactory = (WindowFactory)FindObjectOfType(typeof(WindowFactory));

        slowDownCover.SetActive(false);
        // The cover is parked on the slow-down button so that its later scale-up grows out from
        // that button.
        slowDownCover.transform.position = slowDownPowerUpImage.transform.position;

        // Transform.Find returns null when no child has that name, so a renamed child makes the
        // .gameObject access throw here.
        leftSpawnTimerImage = spawnTimers.transform.Find("leftTimerImage").gameObject;
        rightSpawnTimerImage = spawnTimers.transform.Find("rightTimerImage").gameObject;

        calculationSummationView.SetActive(false);

        // Only time-attack mode sets up timers and layout; in other modes isTimerEnabled stays
        // false and Update skips turn counting.
        if (GamePlayControllerScript.instance.GetGameMode().Equals(GameModes.TIME_ATTACK.ToString()))
        {

            isTimerEnabled = true;

            // The level spec is comma-separated: field 2 is read as a whole number of seconds and
            // field 3 as the required turns. Fewer than four fields, or text that does not parse,
            // throws here; float.Parse follows the current culture's number format.
            string[] levelSpecs = GamePlayControllerScript.instance.GetLevelSpecs().Split(new string[] { "," }, System.StringSplitOptions.None);

            timeInSeconds = int.Parse(levelSpecs[2]);

            NoOfTurnsRequired = float.Parse(levelSpecs[3]);

            // An orthographic size is half the view's height, so doubling it gives the full
            // height, and multiplying by the aspect ratio gives the width in world units.
            float vertExtent = Camera.main.orthographicSize * 2.0f;

            float widthOfScene = vertExtent * Camera.main.aspect;

            Vector2 rescale = new Vector2();

            // Wider views shrink the timer. A width of 8 gives a scale of 0.5 and a width of 6
            // gives 0.75; at a width of 12 the scale reaches zero, and beyond that it turns
            // negative.
            rescale.x = 1.5f - (widthOfScene / 8f);

            rescale.y = rescale.x;

            userSelectionTimer.transform.localScale = rescale;

            Vector3 newcoord = Vector3.zero;

            newcoord.x = spawnTimers.GetComponent<RectTransform>().transform.position.x;

            // The spawn timers keep their x, line up with the top edge of the grid, and move one
            // unit lower on z.
            newcoord.y = GamePlayControllerScript.instance.grid.GetWorldPositionOfGridTopEdge().y;

            newcoord.z = spawnTimers.GetComponent<RectTransform>().transform.position.z - 1f;

            spawnTimers.transform.position = newcoord;

            Vector3 powerUpButtonsGroupNewCoord = powerUpButtonsGroup.transform.position;
            // Buttons sit at grid row 8.5, lowered by however much the grid was scaled below 1.
            // For example, a grid rescale.y of 0.8 lowers them by 0.2.
            powerUpButtonsGroupNewCoord.y = (GamePlayControllerScript.instance.grid.GetWorldPosition(0f, 8.5f).y - (1f - GamePlayControllerScript.instance.grid.rescale.y));
            powerUpButtonsGroup.transform.position = powerUpButtonsGroupNewCoord;


        }
    }

    // Update is called once per frame
    void Update()
    {

        // Escape opens the pause menu while playing. While paused, it restores normal time and
        // returns to the level selector. In any other state it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (GamePlayControllerScript.instance.GetGameState().Equals(GameState.IS_PLAYING.ToString()))
            {

                TouchPanelMediator touchPanelMediator = (TouchPanelMediator)FindObjectOfType(typeof(TouchPanelMediator));

                // This throws if no TouchPanelMediator is in the scene.
                touchPanelMediator.menuSignal.Dispatch(true);

            }
            else if (GamePlayControllerScript.instance.GetGameState().Equals(GameState.IS_PAUSED.ToString()))
            {

                deactivatePowerUps();
                SceneController.LoadScene("LevelSelector");

            }


        }


        // Game states are stored as strings and compared against the enum names.
        if (GamePlayControllerScript.instance.GetGameState().Equals(GameState.IS_PLAYING.ToString()))
        {


            textTimer += Time.deltaTime;

            // Example: a textTimer of 125.7 gives 2 minutes and 5 seconds, shown as "02:05".
            // Minutes of 100 or more show three digits.
            int minutes = Mathf.FloorToInt(textTimer / 60);

            int seconds = Mathf.FloorToInt(textTimer % 60);

            if (minutes < 10)
            {
                timerText.text = "0" + minutes + ":";

            }
            else
            {
                timerText.text = minutes + ":";
            }

            if (seconds < 10)
            {
                timerText.text = timerText.text + "0" + seconds;

            }
            else
            {
                timerText.text = timerText.text + seconds;
            }





            // Compares the string forms so the label is rewritten only when the number changes.
            if (!GamePlayControllerScript.instance.GetCurrentNumberToMatch().ToString().Equals(numToMatchText.text))
            {


                numToMatchText.text = GamePlayControllerScript.instance.GetCurrentNumberToMatch().ToString();

            }

            if (isTimerEnabled)
            {


                // Both rings show the fraction of the grid's spawn interval that has passed. Only
                // the left fill is checked against 1, and both are reset to 0 so the ring restarts
                // instead of staying full.
                leftSpawnTimerImage.GetComponent<Image>().fillAmount = GamePlayControllerScript.instance.grid.timer / GamePlayControllerScript.instance.grid.timeInSeconds;
                rightSpawnTimerImage.GetComponent<Image>().fillAmount = GamePlayControllerScript.instance.grid.timer / GamePlayControllerScript.instance.grid.timeInSeconds;

                if (leftSpawnTimerImage.GetComponent<Image>().fillAmount >= 1)
                {

                    leftSpawnTimerImage.GetComponent<Image>().fillAmount = 0;
                    rightSpawnTimerImage.GetComponent<Image>().fillAmount = 0;
                }

                // The match flag is cleared right after it is counted, so each detected match adds
                // exactly one turn.
                if (GamePlayControllerScript.instance.isMatchDetected())
                {


                    handleCoinsAdditionAndDeduction();

                    NoOfTurnsAchieved = NoOfTurnsAchieved + 1;

                    GamePlayControllerScript.instance.ResetMatchDetected();

                    newFillAmount = NoOfTurnsAchieved / NoOfTurnsRequired;

                    // Animates the progress bar from its current fill to the new fraction over
                    // 0.25 seconds.
                    DOTween.To(() => timeImage.fillAmount, x => timeImage.fillAmount = x, newFillAmount, 0.25f)
                    .SetEase(Ease.InQuad);

                    // Exact equality works here because both counters hold whole numbers, and the
                    // achieved count grows by 1 per match.
                    if (NoOfTurnsRequired == NoOfTurnsAchieved)
                    {

                        // On a win, stars are set before the state changes. Power-ups are then
                        // turned off, which restores the time scale to 1, before progress, sound,
                        // leaderboard, achievements and the elapsed time are handled, and finally
                        // the results dialog is shown.
                        GamePlayControllerScript.instance.SetCurrentLevelStars();

                        GamePlayControllerScript.instance.SetGameState(GameState.IS_PASSED.ToString());

                        deactivatePowerUps();

                        GamePlayControllerScript.instance.handleLevelProgress();

                        GamePlayControllerScript.instance.grid.soundService.PlayWinSound();

                        GamePlayControllerScript.instance.submitScoreToLeaderboard();

                        AchievementsManager.checkForAchievements(
                            GamePlayControllerScript.instance.playerSave,
                            GamePlayControllerScript.instance.levelManager
                        );

                        GamePlayControllerScript.instance.elapsedTime = timerText.text;

                        showLevelResultsDialog(true);


                    }

                }
            }


            // Refreshed on every playing frame, even while the summation view is hidden.
            summationText.text = string.Empty + GamePlayControllerScript.instance.grid.selectionSummationValue;


        }
        else if (GamePlayControllerScript.instance.GetGameState().Equals(GameState.IS_FAILED.ToString()))
        {

            // Right after the failure dialog is triggered, the state moves to IS_STARTING, so the
            // dialog is shown once rather than on every frame.
            GamePlayControllerScript.instance.elapsedTime = timerText.text;

            showLevelResultsDialog(false);

            GamePlayControllerScript.instance.SetGameState(GameState.IS_STARTING.ToString());
        }

        // Coins and score are refreshed in every game state, including paused and finished.
        coinsText.text = GamePlayControllerScript.instance.GetPlayerCoins().ToString();

        scoreText.text = GamePlayControllerScript.instance.GetPlayerScore().ToString();

        // Other code raises this flag to ask for a refresh of the power-up sprites; it is cleared
        // once the refresh is done.
        if (GamePlayControllerScript.instance.isCoinsAdditionAndDeductionHandleRequired)
        {

            handleCoinsAdditionAndDeduction();

            GamePlayControllerScript.instance.isCoinsAdditionAndDeductionHandleRequired = false;

        }

    }

    /// <summary>
    /// Checks the current coin balance against each of the three power-up costs separately, and a
    /// balance equal to a cost counts as affordable. Example: with 30 coins, an elimination cost of
    /// 50 and a slow-down cost of 20, elimination shows sprite 1 and slow-down shows sprite 0.
    /// </summary>
    public void handleCoinsAdditionAndDeduction()
    {

        if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForEliminationPowerUp)
        {

            eliminatePowerUpImage.sprite = eliminatePowerUpSprites[0];

        }
        else
        {

            eliminatePowerUpImage.sprite = eliminatePowerUpSprites[1];
        }

        if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForSlowDownPowerUp)
        {

            slowDownPowerUpImage.sprite = slowDownPowerUpSprites[0];

        }
        else
        {

            slowDownPowerUpImage.sprite = slowDownPowerUpSprites[1];
        }

        if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForShowingSummationPowerUp)
        {

            summationPowerUpImage.sprite = summationPowerUpSprites[0];

        }
        else
        {

            summationPowerUpImage.sprite = summationPowerUpSprites[1];
        }
    }

    /// <summary>
    /// Unlike the other power-ups, this one has no active-flag guard, so it can be bought again as
    /// long as coins remain. Coins are deducted before the grid removes cubes, and the sprites are
    /// refreshed afterwards to show the new balance.
    /// </summary>
    public void eliminateCubes(WindowFactory windowFactory, IAnalyticsService analyticsService, ShowHideMenuSignal menuSignal)
    {

        if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForEliminationPowerUp)
        {

            AchievementsManager.reportEliminateAchievement();

            GamePlayControllerScript.instance.grid.soundService.PlayEliminateCubesSound();

            GamePlayControllerScript.instance.deductCoins(GamePlayControllerScript.instance.requiredCoinsForEliminationPowerUp);

            GamePlayControllerScript.instance.grid.eliminateCubes(0);

            analyticsService.ReportEvent("eliminatePowerUpClicked");

            handleCoinsAdditionAndDeduction();


        }
        else
        {

            analyticsService.ReportEvent("coinsIapWindowShown", "coinsIapWindowOrigin", "eliminateButton");

            // The factory passed in is replaced by a scene lookup before use. The menu signal is
            // dispatched after the purchase window opens.
            windowFactory = (WindowFactory)FindObjectOfType(typeof(WindowFactory));

            windowFactory.CreateCoinsIAPWindow("clicked").Show();

            menuSignal.Dispatch(true);

        }
    }

    /// <summary>
    /// Does nothing while the summation view is already active. The flag and its counter are reset
    /// by deactivateShowSummationPowerUp.
    /// </summary>
    public void showSelectionSummation(WindowFactory windowFactory, IAnalyticsService analyticsService, ShowHideMenuSignal menuSignal)
    {

        if (GamePlayControllerScript.instance.isShowingSummationPowerUpActive == false)
        {

            if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForShowingSummationPowerUp)
            {

                AchievementsManager.reportRevealSummationAchievement();

                GamePlayControllerScript.instance.grid.soundService.PlayShowSummationSound();

                GamePlayControllerScript.instance.isShowingSummationPowerUpActive = true;

                GamePlayControllerScript.instance.deductCoins(GamePlayControllerScript.instance.requiredCoinsForShowingSummationPowerUp);

                calculationSummationView.SetActive(true);

                analyticsService.ReportEvent("revealSummationPowerUpClicked");

                handleCoinsAdditionAndDeduction();

            }
            else
            {

                analyticsService.ReportEvent("coinsIapWindowShown", "coinsIapWindowOrigin", "clicked");

                windowFactory = (WindowFactory)FindObjectOfType(typeof(WindowFactory));

                windowFactory.CreateCoinsIAPWindow("clicked").Show();

                menuSignal.Dispatch(true);

            }

        }
    }

    /// <summary>
    /// Does nothing while slow-down is already active. Halving Time.timeScale slows everything
    /// driven by scaled time, including this class's clock; deactivateSlowdown restores it to 1.
    /// </summary>
    public void activateSlowDownPowerUp(WindowFactory windowFactory, IAnalyticsService analyticsService, ShowHideMenuSignal menuSignal)
    {

        if (GamePlayControllerScript.instance.isSlowDownPowerUpActive == false)
        {

            if (GamePlayControllerScript.instance.levelManager.playerSave.coins >= GamePlayControllerScript.instance.requiredCoinsForSlowDownPowerUp)
            {

                GamePlayControllerScript.instance.isSlowDownPowerUpActive = true;

                AchievementsManager.reportSlowDownAchievement();

                GamePlayControllerScript.instance.grid.soundService.PlaySlowDownSound();

                Time.timeScale = 0.5f;

                activateSlowDownCover();

                GamePlayControllerScript.instance.deductCoins(GamePlayControllerScript.instance.requiredCoinsForSlowDownPowerUp);

                analyticsService.ReportEvent("slowDownPowerUpClicked");

                handleCoinsAdditionAndDeduction();

            }
            else
            {

                analyticsService.ReportEvent("coinsIapWindowShown", "coinsIapWindowOrigin", "clicked");

                windowFactory = (WindowFactory)FindObjectOfType(typeof(WindowFactory));

                windowFactory.CreateCoinsIAPWindow("clicked").Show();

                menuSignal.Dispatch(true);

            }

        }

    }

    /// <summary>
    /// Only slow-down is reverted, and without a sound; the summation view is left as it is.
    /// Time.timeScale persists across scene loads, so this runs before every scene change and at
    /// the end of a level.
    /// </summary>
    public void deactivatePowerUps()
    {

        deactivateSlowdown(false);

    }

    /// <summary>
    /// Resets the shared slow-down counter and flag, so activateSlowDownPowerUp can be used again.
    /// </summary>
    public void deactivateSlowdown(bool withSound)
    {
        deactivateSlowDownCover();

        Time.timeScale = 1f;

        if (withSound == true)
        {
            GamePlayControllerScript.instance.grid.soundService.PlaySpeedUpSound();
        }

        GamePlayControllerScript.instance.slowDownPowerUpActiveCounter = 0;

        GamePlayControllerScript.instance.isSlowDownPowerUpActive = false;
    }

    public void deactivateShowSummationPowerUp()
    {

        calculationSummationView.SetActive(false);

        GamePlayControllerScript.instance.showingSummationPowerUpActiveCounter = 0;

        GamePlayControllerScript.instance.isShowingSummationPowerUpActive = false;

    }


    /// <summary>
    /// A false slow-down status always runs deactivateSlowdown with the speed-up sound. A false
    /// summation status only hides the view and leaves the shared flag and counter unchanged.
    /// </summary>
    public void updatePowerUpStatus(bool isSlowDownPowerUpStatus, bool isShowingSummationPowerUpActive)
    {

        if (isSlowDownPowerUpStatus == false)
        {

            deactivateSlowdown(true);

        }

        if (isShowingSummationPowerUpActive == false)
        {

            calculationSummationView.SetActive(false);

        }

    }

    /// <summary>
    /// Uses the factory cached in Start to reach analytics, so this needs Start to have found a
    /// WindowFactory.
    /// </summary>
    public void restartCubesSelection()
    {

        windowFactory.analyticsService.ReportEvent("resetCubesSelectionButtonClicked");

        GamePlayControllerScript.instance.grid.restartCubesSelection();

    }

    /// <summary>
    /// Power-ups are turned off before the dialog is triggered, so the results screen runs at
    /// normal speed.
    /// </summary>
    public void showLevelResultsDialog(bool isSuccess)
    {

        deactivatePowerUps();

        if (isSuccess == true)
        {

            levelResultDialog.GetComponent<LevelResultsScript>().triggerLevelCompleted();
        }
        else
        {

            levelResultDialog.GetComponent<LevelResultsScript>().triggerLevelFailed();
        }
    }

    /// <summary>
    /// Only the progress bar image is rescaled; the spawn timers were scaled in Start.
    /// </summary>
    public void updateTimersScale(Vector3 rescale)
    {

        timeImage.transform.localScale = rescale;


    }

    /// <summary>
    /// Does the same teardown as pressing Escape while paused.
    /// </summary>
    public void restartButtonClicked()
    {

        deactivatePowerUps();
        SceneController.LoadScene("LevelSelector");
    }

    /// <summary>
    /// The cover is placed on the button, set to 40 percent black, enabled, and then scaled up to
    /// 50 over 0.4 seconds so it spreads across the screen.
    /// </summary>
    private void activateSlowDownCover()
    {

        slowDownCover.transform.position = slowDownPowerUpImage.transform.position;

        slowDownCover.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);

        slowDownCover.SetActive(true);

        slowDownCover.transform.DOScale(50, 0.4f).SetEase(Ease.InQuart);

    }

    /// <summary>
    /// Shrinks the cover to zero over one second but leaves it active; activateSlowDownCover grows
    /// it again from whatever scale it has.
    /// </summary>
    private void deactivateSlowDownCover()
    {
        slowDownCover.transform.DOScale(0, 1).SetEase(Ease.OutQuart);

    }

    /// <summary>
    /// Unlike the power-up handlers, this does not dispatch the menu signal after opening the
    /// purchase window.
    /// </summary>
    public void coinsMenuButtonClicked(WindowFactory windowFactory, IAnalyticsService analyticsService)
    {

        analyticsService.ReportEvent("coinsIapWindowShown", "coinsIapWindowOrigin", "clicked");

        windowFactory = (WindowFactory)FindObjectOfType(typeof(WindowFactory));

        windowFactory.CreateCoinsIAPWindow("clicked").Show();

    }


}
