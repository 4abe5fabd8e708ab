using UnityEngine;
using BI.Analytics;

public class InstagramButtonMediator : ButtonMediator<InstagramButton> {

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
        if (PackageManagerAsistant.IsAppInstalled("com.instagram.android")) {
            Application.OpenURL("instagram://user?username=example-studio");
            analyticsService.ReportEvent("instagramIconClicked", "instagramOpenMode", (object)"application");
        } else {
            Application.OpenURL("https://www.instagram.com/example-studio");
            analyticsService.ReportEvent("instagramIconClicked", "instagramOpenMode", (object)"browser");
        }
    }
}
