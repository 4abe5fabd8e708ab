/*
 * Turns social sign-in on and off from a button. Each click flips the view, signs in or out, and
 * stores the choice in the player save as autoAuthenticateSocial. Save-change signals redraw the
 * button from that stored flag.
 */
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;

public class GPSButtonMediator : ButtonMediator<GPSButtonView>, IPointerClickHandler
{
	[Inject]
	public BI.Social.SocialService socialService { get; set; }

	[Inject]
	public IPlayerSave progressSave { get; set; }

	[Inject]
	public WindowFactory windowFactory { get; set; }

	[Inject]
	public OnPlayerSaveChangeSignal onPlayerSaveChangeSignal { get; set; }

	bool attached = false;

	protected override void OnClick()
	{
		// The attached flag keeps repeated clicks from adding the error handler more than once.
		if (!attached)
		{
			socialService.OnAuthenticateError += OnAuthenticateError;

			attached = true;
		}

		view.on = !view.on;

		OnValueChange(view.on);
    }

	void OnAuthenticateError()
	{
		// Shows an error window and then detaches, so the next click subscribes again.
		windowFactory.CreateErrorWindow().Show();

		if (attached)
		{
			socialService.OnAuthenticateError -= OnAuthenticateError;

			attached = false;
		}
	}

	public override void OnRegister()
	{
		Refresh();

		onPlayerSaveChangeSignal.AddListener(Refresh);
	}

	public override void OnRemove()
	{
		if (attached)
		{
			socialService.OnAuthenticateError -= OnAuthenticateError;

			attached = false;
		}

		onPlayerSaveChangeSignal.RemoveListener(Refresh);
    }

	void OnValueChange(bool value)
	{
		if (value)
		{
			socialService.Authenticate();
		}
		else
		{
			socialService.SignOutPlayGames();
		}

		progressSave.autoAuthenticateSocial = value;
	}

	void Refresh()
	{
		view.on = progressSave.autoAuthenticateSocial;
	}
}
