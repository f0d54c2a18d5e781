/*
 * Records events, errors, page views and page-to-page navigations, each with an optional string
 * dictionary of extra properties that defaults to null.
 */
namespace GARDANIA.RegoCheck.Core.Services
{
    public interface ITelemetryService
    {
        void TrackEvent(string eventName, IDictionary<string, string> properties = null);
        void TrackError(Exception exception, IDictionary<string, string> properties = null);
        void TrackPageView(string pageName, IDictionary<string, string> properties = null);
        void TrackNavigation(string fromPage, string toPage, IDictionary<string, string> properties = null);
    }
}
