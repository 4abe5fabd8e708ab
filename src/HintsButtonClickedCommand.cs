/*
 * Toggles hints, but requires a rewarded ad until hint rights are owned. Without rights, Execute
 * subscribes to the ad service's events, retains the command and shows the ad. A completed video
 * grants rights and toggles hints, and closing the ad unsubscribes both handlers and releases the
 * command.
 */
using UnityEngine.Events;

public class HintsButtonClickedCommand : strange.extensions.command.impl.Command {

    [Inject]
    public IPlayerSave playerSave {get;set;}
    [Inject]
    public WindowFactory windowFactory { get; set; }
    [Inject]
    public EnableDisableHintsSignal enableDisableHintsSignal { get; set; }
    [Inject]
    public BI.Ads.IAdService mainAdService { get; set; }
    [Inject]
    public GeneralParametersProvider generalParametersProvider { get; set; }
    [Inject]
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }
    [Inject]

    public HintsService hintsService { get; set; }

    public override void Execute()
    {
        if (hintsService.hintRightsAcquired) {
            hintsService.SwitchEnabled();
            enableDisableHintsSignal.Dispatch();
            return;
        }

        mainAdService.OnRewardedFinish += OnRewardedVideoCompleted;
        mainAdService.OnAdClose += OnAdClosed;
        // Retain keeps the command alive past Execute until OnAdClosed releases it. It comes
        // before ShowRewarded so that a close raised during that call still finds the command
        // retained.
        Retain();
        mainAdService.ShowRewarded();
    }

    void OnAdClosed()
    {
        mainAdService.OnRewardedFinish -= OnRewardedVideoCompleted;
        mainAdService.OnAdClose -= OnAdClosed;
        Release();
    }

    void OnRewardedVideoCompleted()    
    {
        analyticsService.ReportEvent("rewardedVideoCompleted");
        hintsService.hintRightsAcquired = true;
        hintsService.SwitchEnabled();
        enableDisableHintsSignal.Dispatch();
    }
}
