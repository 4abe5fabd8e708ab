/*
 * Drives the share button. It hides the button with the foreground colour when gameplay starts,
 * shows it with the inverted colour when gameplay is won, and hides it at once when the
 * screen-capture signal sends false. A click plays the shutter sound, reports "shareClicked" and
 * runs Share. Share shows the logo, hides the button, captures, waits a frame, then shows a
 * loader, shares, and restores the button and logo. Listeners added in OnRegister are removed in
 * OnRemove.
 */
using System.Collections;
using BI.Windows;
using UnityEngine;

public class ShareButtonMediator : ButtonMediator<ShareButton>
{
	[Inject] public BI.Analytics.IAnalyticsService analyticsService { get; set; }
	[Inject] public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
	[Inject] public StartGameplaySignal startGameplaySignal { get; set; }
	[Inject] public ColorConfigProvider colorConfigProvider { get; set; }
	[Inject] public ShowHideLogoSignal showHideLogoSignal { get; set; }
	[Inject] public WindowFactory windowFactory { get; set; }
	[Inject] public SoundService soundService { get; set; }
	[Inject] public ShowHideScreenCaptureSignal showHideShareSignal { get; set; }

	public override void OnRegister()
	{
		gameplayWonCompleteSignal.AddListener(OnGameplayWon);
		startGameplaySignal.AddListener(OnStartGameplay);
		showHideShareSignal.AddListener(OnSignalShowHide);
	}

	protected override void OnClick()
	{
		soundService.PlayCameraShutter();
		StartCoroutine(Share());
		analyticsService.ReportEvent("shareClicked");
	}

	private void OnSignalShowHide(bool bShow)
	{
		if (!bShow)
		{
			view.HideInstantly();
		}
	}

	private void OnStartGameplay()
	{
		view.SetColorAndHide(colorConfigProvider.GetForegroundColor());
	}

	private void OnGameplayWon()
	{
		view.InvertColorAndShow(colorConfigProvider.GetForegroundOnColor());
	}

	private IEnumerator Share()
	{
		showHideLogoSignal.Dispatch(true);
		view.HideInstantly();
		ShareService.CaptureScreenshot();
		// The one-frame wait separates the capture from the loader and the restored button and
		// logo; without it they would fall in the same frame as the capture.
		yield return 0;
		windowFactory.CreateLoader(3f).Show(-1);
		ShareService.ShareScreenshot();
		view.Show();
		showHideLogoSignal.Dispatch(false);
	}

	public override void OnRemove()
	{
		gameplayWonCompleteSignal.RemoveListener(OnGameplayWon);
		startGameplaySignal.RemoveListener(OnStartGameplay);
		showHideShareSignal.RemoveListener(OnSignalShowHide);
	}
}
