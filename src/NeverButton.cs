/*
 * Handles the never button on the rate prompt: a click turns the rate message off in the player
 * save and reports the never-clicked analytics event.
 */
using BI.Analytics;
using UnityEngine;

public class NeverButton : ButtonView
{



}

public class NeverButtonMediator : ButtonMediator<NeverButton>
{
    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    protected override void OnClick()
    {
        playerSave.rateMessageEnabled = false;
        analyticsService.ReportEvent("rateMessageNeverClicked");
    }
}
