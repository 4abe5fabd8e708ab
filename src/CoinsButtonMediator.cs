/*
 * Handles clicks on the coins button by reading the power-up option chosen on its view. It
 * forwards the click to the matching method on the scene's GamePlayUIControllerScript, passing
 * along the injected window factory, analytics service and menu signal. The controller is looked
 * up with FindObjectOfType on every click rather than cached.
 */
using UnityEngine;
using BI.Analytics;

public class CoinsButtonMediator : ButtonMediator<CoinsButtonView> {

    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    public override void OnRegister() {
        base.OnRegister();
    }

    override protected void OnClick() {

        // Only one branch can match, since the option holds a single enum value.
        if (view.selectedPowerUpOption == CoinsButtonView.PowerUpOptions.ShowSummation) {
            GamePlayUIControllerScript gp = FindObjectOfType(typeof(GamePlayUIControllerScript)) as GamePlayUIControllerScript;
            gp.showSelectionSummation(windowFactory,analyticsService,menuSignal);
        }

        if (view.selectedPowerUpOption == CoinsButtonView.PowerUpOptions.Eliminate) {
            GamePlayUIControllerScript gp = FindObjectOfType(typeof(GamePlayUIControllerScript)) as GamePlayUIControllerScript;
            gp.eliminateCubes(windowFactory, analyticsService, menuSignal);
        }

        if (view.selectedPowerUpOption == CoinsButtonView.PowerUpOptions.SlowDown) {
            GamePlayUIControllerScript gp = FindObjectOfType(typeof(GamePlayUIControllerScript)) as GamePlayUIControllerScript;
            gp.activateSlowDownPowerUp(windowFactory, analyticsService, menuSignal);
        }

        // The Normal option calls a different entry point that takes no menu signal.
        if (view.selectedPowerUpOption == CoinsButtonView.PowerUpOptions.Normal) {
            GamePlayUIControllerScript gp = FindObjectOfType(typeof(GamePlayUIControllerScript)) as GamePlayUIControllerScript;
            gp.coinsMenuButtonClicked(windowFactory, analyticsService);
        }

    }

    override public void OnRemove() {
        base.OnRemove();
    }
}
