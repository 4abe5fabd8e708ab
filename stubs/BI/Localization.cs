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

namespace BI.Localization
{
    public static class LocalizationService
    {
        public static string GetLocalization(string key, bool flag = true) => default;
        public static string GetApplicationLanguage() => default;
    }

    public class TextLocalizedWithArgument : MonoBehaviour
    {
    }

}
