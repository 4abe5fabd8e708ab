/*
 * Handles the not-now button on the rate prompt: a click only reports an analytics event and
 * leaves the player save's rate message setting unchanged.
 */
using BI.Analytics;
using UnityEngine;

public class NotNowButton : ButtonView
{



}

public class NotNowButtonMediator : ButtonMediator<NotNowButton>
{
    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    protected override void OnClick()
    {
        analyticsService.ReportEvent("rateMessageNowNowClicked");
    }
}
