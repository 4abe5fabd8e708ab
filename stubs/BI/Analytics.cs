// Stand-in for the maker's analytics layer (BI.Analytics): the service interface the game reports
// through, and an analytics service that prints each event instead of sending it.
using System.Text;
using UnityEngine;

namespace BI.Analytics
{
    public class AnalyticsParameter
    {
        public readonly string name;
        public readonly string value;

        public AnalyticsParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public interface IAnalyticsService
    {
        void ReportEvent(string eventName, params BI.Analytics.AnalyticsParameter[] parameters);
        void ReportEvent(string eventName, string parameterName, object value);
        void SetUserProperty(string name, string value);
    }

    // Prints "[analytics] EVENT key=value ..." and "[analytics] userProperty NAME=VALUE".
    public class AnalyticsService : IAnalyticsService
    {
        public void ReportEvent(string eventName, params AnalyticsParameter[] parameters)
        {
            StringBuilder line = new StringBuilder(eventName);
            foreach (AnalyticsParameter parameter in parameters)
            {
                line.Append(' ').Append(parameter.name).Append('=').Append(parameter.value);
            }
            EngineHost.Print("analytics", line.ToString());
        }

        public void ReportEvent(string eventName, string parameterName, object value)
        {
            ReportEvent(eventName, new AnalyticsParameter(parameterName, value?.ToString()));
        }

        public void SetUserProperty(string name, string value)
        {
            EngineHost.Print("analytics", "userProperty " + name + "=" + value);
        }
    }
}
