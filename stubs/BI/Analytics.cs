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

namespace BI.Analytics
{
    public class AnalyticsParameter
    {
        public AnalyticsParameter(string name, string value) { }
    }

    public interface IAnalyticsService
    {
        void ReportEvent(string eventName, params BI.Analytics.AnalyticsParameter[] parameters);
        void ReportEvent(string eventName, string parameterName, object value);
        void SetUserProperty(string name, string value);
    }

}
