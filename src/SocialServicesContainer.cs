/*
 * Listens for sign-in success and signs in at startup when the player save asks for it. On success
 * it reports a nonzero score to the Android leaderboard ID.
 */
using BI.Social;
using UnityEngine;

public class SocialServicesContainer : MonoBehaviour
{
	[Inject]
	public SocialService socialService { get; set; }

	[Inject]
	public IPlayerSave playerSave { get; set; }

	public void Initialize()
	{
		// The handler is subscribed before Authenticate, so a success raised during that call is
		// still handled.
		socialService.OnAuthenticateSuccess += OnAuthenticateSuccess;

		if (playerSave.autoAuthenticateSocial)
		{
			socialService.Authenticate();
		}
	}

	void OnAuthenticateSuccess()
	{
		if (playerSave.score != 0)
		{
			socialService.ReportScore(playerSave.score, LeaderboardsIDcontainer.LEADERBOARD_ID_ANDROID);
		}
		
	}

	private void OnDestroy()
	{
		socialService.OnAuthenticateSuccess -= OnAuthenticateSuccess;
	}
}
