// Stand-in for the maker's social sign-in service (BI.Social, Play Games / Game Center): sign-in always
// succeeds; every request prints what it does as "[social] ...".
using System;
using UnityEngine;

namespace BI.Social
{
    public class SocialService
    {
        private bool authenticated;

        public event Action OnAuthenticateError;
        public event Action OnAuthenticateSuccess;

        public void Authenticate()
        {
            authenticated = true;
            EngineHost.Print("social", "authenticated");
            OnAuthenticateSuccess?.Invoke();
        }

        public void SignOutPlayGames()
        {
            authenticated = false;
            EngineHost.Print("social", "signed out");
        }

        public void ReportScore(long score, string leaderboardId)
        {
            EngineHost.Print("social", "report score " + score + " to " + leaderboardId);
        }

        // Signs in first when needed, as the leaderboard UI requires a signed-in player.
        public void ShowLeaderboardUI()
        {
            if (!authenticated)
            {
                Authenticate();
            }
            EngineHost.Print("social", "show leaderboard UI");
        }
    }
}
