/*
 * Sends errors, events, page views and navigation to Firebase on Android. Errors go to
 * Crashlytics, with any properties set as custom keys first. Events are logged to Analytics with
 * the string properties packed into a bundle. Page views and navigation become the fixed events
 * PageView and Navigation, whose page names are merged with the caller's properties.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using Firebase.Crashlytics;
using Microsoft.Maui.ApplicationModel;
using GARDANIA.RegoCheck.Core.Services;
using Exception = System.Exception;


namespace GARDANIA.RegoCheck.UI.Platforms.Android.Services;

public class FirebaseAndroidTelemetryService : ITelemetryService
{
    public void TrackError(Exception exception, IDictionary<string, string> properties = null)
    {
        FirebaseCrashlytics crashlytics = FirebaseCrashlytics.Instance;
        if (properties != null)
        {
            foreach (var kvp in properties)
            {
                // Custom keys are process-wide Crashlytics state. They are set before the report
                // so it carries them, and they stay set for later reports too.
                crashlytics.SetCustomKey(kvp.Key, kvp.Value);
            }
        }
        // The .NET exception is turned into text and wrapped in a Java exception, so the report
        // holds the managed stack trace as the message.
        crashlytics.RecordException(new Java.Lang.Exception(exception.ToString()));
    }

    public void TrackEvent(string eventName, IDictionary<string, string> properties = null)
    {
        var context = Platform.CurrentActivity ?? Platform.AppContext;
        FirebaseAnalytics firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        // With no properties, a null bundle is passed and the event is logged with no parameters.
        firebaseAnalytics.LogEvent(eventName, ToBundle(properties));
    }

    public void TrackPageView(string pageName, IDictionary<string, string> properties = null)
    {
        // Caller properties are merged in after the page name, so a caller key named PageName
        // overwrites it.
        var eventProperties = new Dictionary<string, string> { { "PageName", pageName } };
        if (properties != null)
        {
            foreach (var kvp in properties)
            {
                eventProperties[kvp.Key] = kvp.Value;
            }
        }
        var context = Platform.CurrentActivity ?? Platform.AppContext;
        FirebaseAnalytics firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        firebaseAnalytics.LogEvent("PageView", ToBundle(eventProperties));
    }

    public void TrackNavigation(string fromPage, string toPage, IDictionary<string, string> properties = null)
    {
        // FromPage and ToPage are set first, so caller properties with the same keys replace them.
        var eventProperties = new Dictionary<string, string> { { "FromPage", fromPage }, { "ToPage", toPage } };
        if (properties != null)
        {
            foreach (var kvp in properties)
            {
                eventProperties[kvp.Key] = kvp.Value;
            }
        }
        var context = Platform.CurrentActivity ?? Platform.AppContext;
        FirebaseAnalytics firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        firebaseAnalytics.LogEvent("Navigation", ToBundle(eventProperties));
    }

    private Bundle ToBundle(IDictionary<string, string> properties)
    {
        // Null and empty dictionaries both give a null bundle, not an empty one.
        if (properties == null || properties.Count == 0) return null;

        var bundle = new Bundle();
        foreach (var (key, value) in properties)
        {
            bundle.PutString(key, value);
        }
        return bundle;
    }
}
