/*
 * On click, turns off the purchase-window flag in the player save and reports an event tagged with
 * the origin. The IAPWindow never-button writes the same flag and event name, so both windows
 * share one setting.
 */
using SimpleJSON;
using BI.Analytics;
using UnityEngine;

public class CoinsIAPWindowNeverButtonMediator : ButtonMediator<CoinsIAPWindowNeverButton> {
	[Inject]
	public IPlayerSave playerSave { get; set; }
	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick() {
		playerSave.iapWindowEnabled = false;
		analyticsService.ReportEvent("iapWindowNeverClicked", "iapWindowOrigin", view.origin);
	}
}
