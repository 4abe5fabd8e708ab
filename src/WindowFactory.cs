using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class WindowFactory : MonoBehaviour
{
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }
    public BI.Windows.Window CreateErrorWindow() => default;
    public BI.Windows.Window CreateApplicationQuitWindow() => default;
    public LoaderWindow CreateLoader(float hideAfter) => default;
    public BI.Windows.Window CreateCoinsIAPWindow(string origin) => default;
    public BI.Windows.Window CreateIAPWindow(string origin) => default;
}
