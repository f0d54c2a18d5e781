/*
 * Sends telemetry to Application Insights through a TelemetryClient supplied by the caller. Errors
 * are tracked as exceptions and everything else as custom events. Navigation and page views become
 * events named Navigation and PageView, whose properties merge the caller's with the page names.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services
{
    public class AzureMonitorTelemetryService : ITelemetryService
    {
        private readonly TelemetryClient _telemetryClient;

        public AzureMonitorTelemetryService(TelemetryClient telemetryClient)
        {
            _telemetryClient = telemetryClient;
        }

        public void TrackError(Exception exception, IDictionary<string, string>? properties = null)
        {
            _telemetryClient.TrackException(exception, properties);
        }

        public void TrackEvent(string eventName, IDictionary<string, string>? properties = null)
        {
            _telemetryClient.TrackEvent(eventName, properties);
        }

        /// <summary>
        /// A new dictionary is copied from the caller's, so theirs is left untouched. The indexer
        /// then overwrites any FromPage or ToPage already in it, where Add would throw on the
        /// duplicate key.
        /// </summary>
        public void TrackNavigation(string fromPage, string toPage, IDictionary<string, string>? properties = null)
        {
            // The caller's properties are sent along, with FromPage and ToPage set from the
            // arguments.
            _telemetryClient.TrackEvent("Navigation", new Dictionary<string, string>(properties ?? new Dictionary<string, string>())
            {
                ["FromPage"] = fromPage,
                ["ToPage"] = toPage
            });
        }

        /// <summary>
        /// A caller-supplied PageName is overwritten in the same way.
        /// </summary>
        public void TrackPageView(string pageName, IDictionary<string, string>? properties = null)
        {
            // As with navigation, the caller's properties are sent along with PageName.
            _telemetryClient.TrackEvent("PageView", new Dictionary<string, string>(properties ?? new Dictionary<string, string>())
            {
                ["PageName"] = pageName
            });
        }
    }
}
