/*
 * On click, reports the "yes" analytics event, then dispatches HintsButtonClickedSignal so
 * listeners act on the accepted hint prompt.
 */
using UnityEngine;

using BI.Analytics;

public class HintsYesButtonMediator : ButtonMediator<HintsYesButton> {

	[Inject]
	public IAnalyticsService analyticsService{ get; set; }

	[Inject]
	public HintsButtonClickedSignal hintsButtonClickedSignal{ get; set; }

	protected override void OnClick ()
	{
		analyticsService.ReportEvent ("hintsButtonYesClicked");

		hintsButtonClickedSignal.Dispatch ();
	}
}
