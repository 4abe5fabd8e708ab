/*
 * On click, reports an iapWindowClosed event tagged with the window origin, then closes the
 * window.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Analytics;
using BI.Iap;

public class IAPWindowCloseButtonMediator: ButtonMediator<IAPWindowCloseButton>
{
	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick()
	{
		analyticsService.ReportEvent("iapWindowClosed", "iapWindowOrigin", view.origin);
		view.Close();
	}
}
