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

namespace BI.Backend
{
    public static class RemoteConfig
    {
        public static event Action OnChange;
        public static bool GetBool(string key, bool defaultValue) => default;
        public static float GetFloat(string key, float defaultValue) => default;
        public static void ActivateFetched() { }
    }

    public class RemoteSingleCrossPromoData
    {
    }

}
