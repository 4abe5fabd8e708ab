/*
 * On click, starts a coroutine that shows the logo and hides the share and tooltip overlays, then
 * captures and shares a screenshot. After one second it hides the window, hides the logo and shows
 * the tooltip overlay again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IQShareNowMediator : ButtonMediator<IQShareNowButton> {
	[Inject]
	public WindowFactory windowFactory { get; set; }
	[Inject]
	public ShowHideLogoSignal showHideLogoSignal { get; set; }
	[Inject]
	public ShowHideTooltipSignal showHideForceSignal { get; set; }
	[Inject]
	public ShowHideScreenCaptureSignal showHideShareSignal { get; set; }

    protected override void OnClick() {
        StartCoroutine(Share());
    }

    IEnumerator Share() {
        // The overlays are toggled before the capture, so the screenshot is taken with the logo on
        // and the other two off.
        showHideLogoSignal.Dispatch(true);
        showHideShareSignal.Dispatch(false);
        showHideForceSignal.Dispatch(false);

        ShareService.CaptureScreenshot();
        yield return 0; // waits one frame
        windowFactory.CreateLoader(3).Show(-1);

        ShareService.ShareScreenshot();
        
        // WaitForSeconds runs on scaled time, so this wait does not finish while timeScale is
        // zero.
        yield return new WaitForSeconds(1);
        view.OnShareCompleted();

        // The share overlay is not switched back on here; only the logo and tooltip signals are
        // dispatched.
        showHideLogoSignal.Dispatch(false);
        showHideForceSignal.Dispatch(true);
        
    }
}
