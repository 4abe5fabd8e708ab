/*
 * Shows or hides the Facebook button with the bool on ShowHideMenuSignal, where true shows it. On
 * click it opens the studio page in the Facebook app when that app is installed, or in the browser
 * otherwise.
 */
using UnityEngine;
using BI.Analytics;

public class FacebookButtonMediator : ButtonMediator<FacebookButton> {

    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    public override void OnRegister() {
        menuSignal.AddListener(OnMenuSignal);
    }

    private void OnMenuSignal(bool on) {
        if (on) {
            view.Show();
        } else {
            view.Hide();
        }
    }

    public override void OnRemove() {
        menuSignal.RemoveListener(OnMenuSignal);
    }

    override protected void OnClick() {
        if (PackageManagerAsistant.IsAppInstalled("com.facebook.katana")) {
            Application.OpenURL("fb://page/000000000000000");
            // The analytics event records which of the two open modes was used.
            analyticsService.ReportEvent("facebookIconClicked", "facebookOpenMode", "application");
        } else {
            Application.OpenURL("https://www.facebook.com/example-studio");
            analyticsService.ReportEvent("facebookIconClicked", "facebookOpenMode", "browser");
        }
    }
}
