using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace BI.Social
{
    public class SocialService
    {
        public event Action OnAuthenticateError;
        public event Action OnAuthenticateSuccess;
        public void Authenticate() { }
        public void SignOutPlayGames() { }
        public void ReportScore(long score, string leaderboardId) { }
        public void ShowLeaderboardUI() { }
    }

}
