/*
 * Drives the in-game menu from gameplay signals. It hides the menu when a win completes. It
 * inverts ShowHideMenuSignal, so the in-game menu hides while the main menu shows and returns when
 * that menu closes. ShowHideTooltipSignal is applied directly, with true showing and false hiding.
 */
using BI.Ads;
using BI.Strange;
using UnityEngine;

public class IngameMenuMediator : BIMediator<IngameMenu> {

    /// <summary>
    /// Last value from ShowHideMenuSignal. OnStartGameplay shows the view only while this is false,
    /// so a game starting under an open menu keeps the in-game menu hidden.
    /// </summary>
    private bool menuShown;

    [Inject]
    public HintsService hintsService { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public ShowHideMenuSignal showHideMenuSignal { get; set; }

    [Inject]
    public IAdService mainAdService { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public ShowHideTooltipSignal showHideForceSignal { get; set; }

    [Inject]
    public GeneralParametersProvider generalParametersProvider { get; set; }

    public override void OnRegister() {
        gameplayWonCompleteSignal.AddListener(OnGameplayWon);
        startGameplaySignal.AddListener(OnStartGameplay);
        showHideMenuSignal.AddListener(OnShowHideMenu);
        showHideForceSignal.AddListener(OnForceHide);

        HandleHintButton();
    }

    private void OnStartGameplay() {
        HandleHintButton();

        if (menuShown == false) {
            view.Show();
        }
    }

    private void OnForceHide(bool bShow) {
        if (bShow)
            view.Show();
        else
            view.Hide();
    }

    private void OnGameplayWon() {
        view.Hide();
    }

    private void HandleHintButton() {
    }

    private void OnShowHideMenu(bool show) {
        menuShown = show;
        HandleHintButton();
        if (show) {
            view.Hide();
        } else {
            view.Show();
        }
    }

    /// <summary>
    /// Each listener added in OnRegister is removed here.
    /// </summary>
    public override void OnRemove() {
        gameplayWonCompleteSignal.RemoveListener(OnGameplayWon);
        startGameplaySignal.RemoveListener(OnStartGameplay);
        showHideMenuSignal.RemoveListener(OnShowHideMenu);
        showHideForceSignal.RemoveListener(OnForceHide);
    }
}
