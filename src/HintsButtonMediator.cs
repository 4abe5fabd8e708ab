/*
 * Keeps the hints button sprite in step with whether the hints service is enabled. The sprite is
 * refreshed on register, at each gameplay start and on the enable/disable hints signal. A click is
 * reported to analytics and announced through HintsButtonClickedSignal for other listeners to act
 * on.
 */
using BI.Analytics;

public class HintsButtonMediator : ButtonMediator<HintsButton> {
    
    [Inject]
    public EnableDisableHintsSignal enableDisableHintsSignal { get; set; }

    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public HintsButtonClickedSignal hintsButtonClickedSignal { get; set; }
    
    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    [Inject]
    public HintsService hintsService { get; set; }

    public override void OnRegister() {
        startGameplaySignal.AddListener(OnStartGameplay);
        enableDisableHintsSignal.AddListener(OnHintsEnableDisable);

        RefreshHintsButton();
    }

    private void OnStartGameplay() {
        RefreshHintsButton();
    }

    protected override void OnClick() {
        analyticsService.ReportEvent("hintsButtonClicked");
        hintsButtonClickedSignal.Dispatch();
    }

    private void OnHintsEnableDisable() {
        view.SetSprite(hintsService.enabled);
    }

    private void RefreshHintsButton() {
        view.SetSprite(hintsService.enabled);
    }

    /// <summary>
    /// Removes the same two listeners added in OnRegister, so a destroyed view gets no further
    /// sprite updates.
    /// </summary>
    public override void OnRemove() {
        startGameplaySignal.RemoveListener(OnStartGameplay);
        enableDisableHintsSignal.RemoveListener(OnHintsEnableDisable);
    }
}
