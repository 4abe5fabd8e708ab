/*
 * Handles the give-five button on the rate prompt. A click turns the rate message off in the
 * player save and reports an analytics event. It then opens the store page that StoreURL builds
 * from GOOGLE_BUNDLE_ID.
 */
using BI.Analytics;
using UnityEngine;

public class Give5Button : ButtonView
{



}

public class Give5ButtonMediator : ButtonMediator<Give5Button>
{
    public const string GOOGLE_BUNDLE_ID = "YOUR_GOOGLE_PLAY_BUNDLE_ID";
    public const string APPLE_BUNDLE_ID = "YOUR_APP_STORE_ID";
    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    protected override void OnClick()
    {
        var bundleId = GOOGLE_BUNDLE_ID;

        playerSave.rateMessageEnabled = false;
        analyticsService.ReportEvent("rateMessageGive5Clicked");
        Application.OpenURL(StoreURL.GetStoreURL(bundleId));
    }
}
