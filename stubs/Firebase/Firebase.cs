// Stand-in for the Firebase Analytics and Crashlytics Android bindings, which no registry here
// serves: each event, exception and custom key is written as a line to System.Diagnostics.Trace,
// where the device stand-in shows it.
using System.Diagnostics;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => _instance;

        public void LogEvent(string name, Bundle? parameters)
        {
            Trace.WriteLine($"Firebase event {name}{(parameters == null ? "" : " " + parameters)}");
        }
    }
}

namespace Firebase.Crashlytics
{
    public class FirebaseCrashlytics
    {
        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

        public void RecordException(Java.Lang.Exception exception)
        {
            Trace.WriteLine($"Firebase exception {exception.Message}");
        }

        public void SetCustomKey(string key, string value)
        {
            Trace.WriteLine($"Firebase key {key}={value}");
        }
    }
}
