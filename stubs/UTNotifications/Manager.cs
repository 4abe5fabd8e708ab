// Stand-in for the UTNotifications plug-in (local and push notifications): the manager singleton with
// its initialized state, the plug-in settings (both push services off), and the sample helper that
// names an object for PlayerPrefs.
using System;
using UnityEngine;

namespace UTNotifications
{
    public class Manager
    {
        public static UTNotifications.Manager Instance { get; } = new Manager();
        public bool Initialized { get; private set; }
        public event Action OnInitialized;

        public void Initialize()
        {
            Initialized = true;
            OnInitialized?.Invoke();
        }
    }

    public static class SampleUtils
    {
        // The transform's path from its root, "Root/Child/Sub".
        public static string UniqueName(Transform transform)
        {
            string name = transform.name;
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                name = parent.name + "/" + name;
            }
            return name;
        }
    }

    public class Settings
    {
        public static UTNotifications.Settings Instance { get; } = new Settings();
        public bool PushNotificationsEnabledFirebase { get; }
        public bool PushNotificationsEnabledAmazon { get; }
    }
}
