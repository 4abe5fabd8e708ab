using System;
using strange.extensions.command.impl;

/// <summary>
/// The command of TryShowAdSignal. When something is due (ApplicationFocussService.shouldShowAds):
/// the rate prompt first, once a day (today is stored as lastRateMessageShown); otherwise an
/// interstitial, for a player without no-ads when one is ready.
/// </summary>
public class TryShowAdCommand : Command
{
    [Inject]
    public ApplicationFocussService applicationFocussService { get; set; }

    [Inject]
    public GeneralParametersProvider generalParametersProvider { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public BI.Ads.IAdService adService { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    public override void Execute()
    {
        if (!applicationFocussService.shouldShowAds(generalParametersProvider))
            return;

        // Same day key as shouldShowAds: year times 1000 plus day of year.
        int today = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;

        if (playerSave.rateMessageEnabled && generalParametersProvider.parameters.rateWindowEnabled
            && playerSave.lastRateMessageShown != today)
        {
            windowFactory.CreateRateWindow().Show();
            playerSave.lastRateMessageShown = today;
        }
        else if (!playerSave.noAds && adService.isAdReady)
        {
            adService.ShowInterstitial();
        }
    }
}
