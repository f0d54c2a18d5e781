/*
 * Sends telemetry to App Center. Exceptions go to Crashes, and everything else goes to Analytics
 * as named events. Page views and navigations become events with the fixed names PageView and
 * Navigation, carrying the page names as properties, so all event types share one Analytics
 * stream.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services
{
    public class AppCenterTelemetryService : ITelemetryService
    {
        public void TrackError(Exception exception, IDictionary<string, string>? properties = null)
        {
            // Reported as a handled error rather than a crash, with the properties passed along as
            // given.
            Crashes.TrackError(exception, properties);
        }

        public void TrackEvent(string eventName, IDictionary<string, string>? properties = null)
        {
            Analytics.TrackEvent(eventName, properties);
        }

        public void TrackPageView(string pageName, IDictionary<string, string>? properties = null)
        {
            Analytics.TrackEvent("PageView", new Dictionary<string, string>
            {
                { "PageName", pageName }
            });
        }

        public void TrackNavigation(string fromPage, string toPage, IDictionary<string, string>? properties = null)
        {
            Analytics.TrackEvent("Navigation", new Dictionary<string, string>
            {
                { "FromPage", fromPage },
                { "ToPage", toPage }
            });
        }
    }
}
