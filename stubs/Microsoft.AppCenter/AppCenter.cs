// Stand-in for Microsoft App Center's Analytics and Crashes, which no registry here serves: each
// event and error is written as a line to System.Diagnostics.Trace, where the device stand-in
// shows it.
using System.Diagnostics;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string>? properties = null)
        {
            Trace.WriteLine($"App Center event {name}{Recorded.Format(properties)}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string>? properties = null)
        {
            Trace.WriteLine($"App Center error {exception.GetType().Name}: {exception.Message}{Recorded.Format(properties)}");
        }
    }
}

namespace Microsoft.AppCenter
{
    static class Recorded
    {
        public static string Format(IDictionary<string, string>? properties)
        {
            return properties == null ? "" : " " + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
        }
    }
}
