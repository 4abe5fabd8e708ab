/*
 * On click, reports a coinsIapWindowClosed event tagged with the window origin, then closes the
 * window.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Analytics;
using BI.Iap;

public class CoinsIAPWindowCloseButtonMediator: ButtonMediator<CoinsIAPWindowCloseButton>{
	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick() {
		analyticsService.ReportEvent("coinsIapWindowClosed", "coinsIapWindowOrigin", view.origin);
		view.Close();
	}
}
