/*
 * On click, only reports the "no" analytics event; no signal is dispatched.
 */
using BI.Analytics;

public class HintsNoButtonMediator : ButtonMediator<HintsNoButton> {

	[Inject]
	public IAnalyticsService analyticsService{ get; set; }

	protected override void OnClick ()
	{
		analyticsService.ReportEvent ("hintsButtonNoClicked");
	}
}
