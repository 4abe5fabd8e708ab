/*
 * On click, this reports analytics, shows a loader, sets autoAuthenticateSocial and opens the
 * leaderboard UI. The attached flag makes sure the authentication-error handler is subscribed at
 * most once. That handler hides loaders, shows an error window and unsubscribes. OnRemove also
 * unsubscribes if the handler is still attached.
 */
using BI.Windows;

public class ShowLeaderboardsButtonMediator : ButtonMediator<ShowLeaderboardsButtonView>
{
	[Inject] public BI.Social.SocialService socialService { get; set; }
	[Inject] public WindowFactory windowFactory { get; set; }
	[Inject] public IPlayerSave playerSave { get; set; }
	[Inject] public BI.Analytics.IAnalyticsService analyticsService { get; set; }

	private bool attached;

	protected override void OnClick()
	{
		base.OnClick();
		analyticsService.ReportEvent("leaderboardsAnalyticsClicked");
		if (!attached)
		{
			socialService.OnAuthenticateError += OnAuthenticateError;
			attached = true;
		}
		windowFactory.CreateLoader(3f).Show(-1);
		// Set before the UI call, so the preference is stored even if authentication then fails.
		playerSave.autoAuthenticateSocial = true;
		socialService.ShowLeaderboardUI();
	}

	private void OnAuthenticateError()
	{
		WindowManager.HideAll<LoaderWindow>();
		windowFactory.CreateErrorWindow().Show(-1);
		if (attached)
		{
			socialService.OnAuthenticateError -= OnAuthenticateError;
			attached = false;
		}
	}

	public override void OnRemove()
	{
		if (attached)
		{
			socialService.OnAuthenticateError -= OnAuthenticateError;
			attached = false;
		}
		base.OnRemove();
	}
}
