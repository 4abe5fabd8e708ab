/*
 * On click, reports an item-buy event carrying the product ID and window origin read from the
 * view, then shows a loader from the window factory.
 */
using UnityEngine;

using BI.Analytics;

public class IAPButtonMediator : ButtonMediator<IAPButtonView> {

	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	[Inject]
	public WindowFactory windowFactory { get; set; }

	protected override void OnClick ()
	{
		analyticsService.ReportEvent("itemBuyClicked", new AnalyticsParameter("itemType", view.productID), new AnalyticsParameter("iapWindowOrigin", view.origin));
		windowFactory.CreateLoader (5f).Show (-1f);
	}
}
