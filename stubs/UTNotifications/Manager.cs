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

namespace UTNotifications
{
    public class Manager
    {
        public static UTNotifications.Manager Instance { get; }
        public bool Initialized { get; }
        public event Action OnInitialized;
    }

    public static class SampleUtils
    {
        public static string UniqueName(Transform transform) => default;
    }

    public class Settings
    {
        public static UTNotifications.Settings Instance { get; }
        public bool PushNotificationsEnabledFirebase { get; }
        public bool PushNotificationsEnabledAmazon { get; }
    }

}
