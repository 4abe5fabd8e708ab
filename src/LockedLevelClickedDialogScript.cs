/*
 * Shows a slide-in dialog that offers to unlock either a locked IQ package or a locked tree level
 * for coins. Each of the two entry methods sets the mode flag, the price and the button state,
 * then calls animateIn. coinsButtonClicked reads the flag to decide which unlock to apply and
 * which message to send upwards. Start must run first, because it finds the services, parks the
 * dialog above the screen and records the coins view positions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockedLevelClickedDialogScript : MonoBehaviour {

    public GameObject dialog;
    public Text dialogText;
    public Text buttonText;
    public Button unlockButton;
    private LevelManager levelManager;
    private SoundService soundService;
    public PopulateLevels populateIqLevelsGameObject;

    [SerializeField] private GameObject dialogHideView;
    public WindowFactory windowFactory;
    public PlayerSave playerSave;
    public GameObject CoinsView;
    public Text coinsText;
    private float coinsInitialXPosition;
    private float coinsFinalXPosition;

    private float coinsViewYPosition;

    /// <summary>
    /// Created along with the component and replaced on each animation; the guards in animateIn and
    /// animateOut check these so that repeat calls are ignored while a sequence plays.
    /// </summary>
    Sequence animateOutSequence = DOTween.Sequence();
    Sequence animateOutSequence2 = DOTween.Sequence();
    Sequence animateInSequence = DOTween.Sequence();
    Sequence animateInSequence2 = DOTween.Sequence();

    private float initialYPositionForDialog;
    private bool isIqPackageUnlockingDialog;
    private int amountOfCoins;

    void Start () {
        windowFactory = (WindowFactory) FindObjectOfType(typeof(WindowFactory));
        playerSave = (PlayerSave) FindObjectOfType(typeof(PlayerSave));

        Rect rect = transform.parent.GetComponent<RectTransform>().rect;
        // Three parent heights up keeps the dialog out of view; a parent 1920 high gives 5760.
        initialYPositionForDialog = rect.height * 3;

        // The scale is three quarters of the parent width divided by 400, so a width of 1080 gives
        // 810 / 400 = 2.025 on both axes.
        dialog.transform.localScale = new Vector2((rect.width * 3 / 4/400), (((rect.width * 3 / 4))/400));
        transform.localPosition = new Vector2(0, initialYPositionForDialog);
        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
        soundService = (SoundService) FindObjectOfType(typeof(SoundService));

        coinsInitialXPosition = CoinsView.transform.localPosition.x;
        // The coins view slides 620 units left when shown and returns to its recorded x when
        // hidden.
        coinsFinalXPosition = CoinsView.transform.localPosition.x - 620;
	}

    public void lockedPackageClicked () {
        isIqPackageUnlockingDialog = true;
        soundService.PlayButtonClick();
        dialogText.text = BI.Localization.LocalizationService.GetLocalization("LOCKED_IQ_MESSAGE", false);
        amountOfCoins = getRequiredAmountOfCoinsForIqPackages();
        buttonText.text = amountOfCoins + " " + BI.Localization.LocalizationService.GetLocalization("CURRENCY_TEXT", false);
        // Enabled only when there are enough coins and the previous package is already unlocked.
        if (levelManager.playerSave.coins >= amountOfCoins && !levelManager.isIqLevelLocked(levelManager.getCurrentIqLevelIndex() - 1)) {
            unlockButton.interactable = true;
        } else {
            unlockButton.interactable = false;
        }

        animateIn();
    }

    public void lockedLevelClicked() {
        isIqPackageUnlockingDialog = false;
        soundService.PlayButtonClick();
        dialogText.text = BI.Localization.LocalizationService.GetLocalization("LOCKED_LEVEL_MESSAGE", false);
        amountOfCoins = getRequiredAmountOfCoinsForTreeLevel();
        buttonText.text = amountOfCoins + " " + BI.Localization.LocalizationService.GetLocalization("CURRENCY_TEXT", false);
        // Also requires the previous level in the current package to have a status above -1.
        if (levelManager.playerSave.coins >= amountOfCoins && levelManager.getTreeLevelStatus(levelManager.getCurrentIqLevelIndex(), levelManager.getCurrentLevelIndex() - 1) > -1) {
            unlockButton.interactable = true;
        } else {
            unlockButton.interactable = false;
        }

        animateIn();
    }

    public void coinsButtonClicked() {
        // The sound plays only when the button was clickable, and the coin check is repeated below
        // before any coins are spent.
        if (unlockButton.interactable) {
            soundService.PlayButtonClick();
        }

        if (isIqPackageUnlockingDialog) {
            if (levelManager.playerSave.coins >= amountOfCoins) {
                windowFactory.analyticsService.ReportEvent("iqPackageUnlockButtonClicked", "coinsSpent", amountOfCoins);
                levelManager.playerSave.coins = levelManager.playerSave.coins - amountOfCoins;
                coinsText.text = string.Empty + playerSave.coins;
                // After unlocking, populate rebuilds the package buttons so this package shows as
                // unlocked.
                levelManager.setIsIqLevelLocked(levelManager.getCurrentIqLevelIndex(), false);
                populateIqLevelsGameObject.populate();
                // true asks the view manager to open the newly unlocked package with animation.
                SendMessageUpwards(LevelSelection.LevelSelectionViewManager.parentLevelSelectedMessage, true);
                animateOut();
            }
        } else {
            if (levelManager.playerSave.coins >= amountOfCoins) {
                windowFactory.analyticsService.ReportEvent("levelUnlockButtonClicked", "coinsSpent", amountOfCoins);
                levelManager.playerSave.coins = levelManager.playerSave.coins - amountOfCoins;
                coinsText.text = string.Empty + playerSave.coins;
                levelManager.SetTreeLevelUnlocked(levelManager.getCurrentIqLevelIndex(), levelManager.getCurrentLevelIndex());
                // Asks the view manager to rebuild the tree buttons so the bought level appears
                // unlocked.
                SendMessageUpwards(LevelSelection.LevelSelectionViewManager.rePopulateTreeLevelsDialogMessage);
                animateOut();
            }
        }
    }

    public void cancelButtonClicked() {
        animateOut();
    }

    public void animateIn() {
        coinsText.text = string.Empty + playerSave.coins;

        // Runs only when neither in-sequence is playing, so repeated calls during the animation do
        // nothing.
        if (animateInSequence != null && !animateInSequence.IsPlaying() && animateInSequence2 != null && !animateInSequence2.IsPlaying()) {
            animateInSequence = DOTween.Sequence();
            animateInSequence2 = DOTween.Sequence();
            animateInSequence.Append(transform.DOLocalMoveY(0,0.75f).SetEase(Ease.OutBack));
            Vector3 targetVector = CoinsView.transform.localPosition;
            targetVector.x = coinsFinalXPosition;
            animateInSequence2.Append(CoinsView.transform.DOLocalMove(targetVector,0.75f).SetEase(Ease.OutBack));
            animateInSequence2.Join(dialogHideView.GetComponent<Image>().DOColor(new Color(0,0,0,0.5f), 0.75f));
            // The coins view and backdrop steps are appended, so they start after the dialog's
            // 0.75 s drop and end 1.5 s in.
            animateInSequence.Append(animateInSequence2);
        }
    }

    void animateOut() {
        if (animateOutSequence != null && !animateOutSequence.IsPlaying() && animateOutSequence2 != null && !animateOutSequence2.IsPlaying()) {
            Vector3 targetVector = CoinsView.transform.localPosition;
            targetVector.x = coinsInitialXPosition;
            animateOutSequence = DOTween.Sequence();
            animateOutSequence2 = DOTween.Sequence();
            animateOutSequence.Append(CoinsView.transform.DOLocalMove(targetVector,0.75f).SetEase(Ease.InBack));
            animateOutSequence.Join(dialogHideView.GetComponent<Image>().DOColor(new Color(0,0,0,0), 0.75f));
            // The order is the reverse of animateIn: the coins view and backdrop clear together
            // first, then the dialog rises back to its hidden Y.
            animateOutSequence2.Append(animateOutSequence);
            animateOutSequence2.Append(transform.DOLocalMoveY(initialYPositionForDialog, 0.75f).SetEase(Ease.InBack));
        }
    }

    int getRequiredAmountOfCoinsForIqPackages () {
        int defaultCost = 250;
        // The price grows with the package, so index 2 costs 250 * 3 = 750 coins.
        return defaultCost * (levelManager.getCurrentIqLevelIndex()+1);
    }

    int getRequiredAmountOfCoinsForTreeLevel () {
        int defaultCost = 30;
        // The price depends only on the package index, so every level in package index 2 costs 30
        // * 3 = 90.
        return defaultCost * (levelManager.getCurrentIqLevelIndex()+1);
    }
}
