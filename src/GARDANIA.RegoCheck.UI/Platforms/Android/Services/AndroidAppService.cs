/*
 * Android version of the app service that puts calendar reminders on the device calendar.
 * EnsurePermissionsAndAddEventAsync drives the flow: it checks both read and write calendar
 * permission, may show a toast, requests the permissions, and then opens the system calendar's
 * insert screen prefilled with a short event on the expiry day. Permission checks use the Android
 * compatibility APIs, while requests go through the MAUI Permissions API. Any refusal ends with an
 * error message from the base service instead of an exception.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Widget;
using Java.Util;
using Microsoft.Maui.ApplicationModel;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.UI.Services;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Provider;
using PackageManager = Android.Content.PM.PackageManager;
using Android.Content.PM;

namespace GARDANIA.RegoCheck.UI.Platforms.Android.Services;

public class AndroidAppService : AppService
{
    public AndroidAppService()
    {
    }

    public override Task<bool> CheckCalendarPermissionsAsync()
    {
        // The current activity is preferred, and the application context is used when no activity
        // is available.
        var context = Platform.CurrentActivity ?? Platform.AppContext;

        if (context is null)
        {
            return Task.FromResult(false);
        }

        Permission readCalendarPermission = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadCalendar);
        Permission writeCalendarPermission = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Manifest.Permission.WriteCalendar);

        // Both read and write must be granted; having only one counts as no permission.
        bool hasPermissions = readCalendarPermission == Permission.Granted && writeCalendarPermission == Permission.Granted;

        return Task.FromResult(hasPermissions);
    }

    /// <summary>
    /// Asks for each permission only when it is not already granted, and succeeds only if both end
    /// up granted.
    /// </summary>
    public override async Task<bool> CheckAndRequestCalendarPermissionsAsync()
    {
        PermissionStatus readPermissionStatus = await Permissions.CheckStatusAsync<Permissions.CalendarRead>();
        PermissionStatus writePermissionStatus = await Permissions.CheckStatusAsync<Permissions.CalendarWrite>();

        if (readPermissionStatus != PermissionStatus.Granted)
        {
            readPermissionStatus = await Permissions.RequestAsync<Permissions.CalendarRead>();
        }

        if (writePermissionStatus != PermissionStatus.Granted)
        {
            writePermissionStatus = await Permissions.RequestAsync<Permissions.CalendarWrite>();
        }

        return readPermissionStatus == PermissionStatus.Granted && writePermissionStatus == PermissionStatus.Granted;
    }

    public override async Task<bool> AddEventToCalendarAsync(CalendarData calendarData)
    {
        Context? context = global::Android.App.Application.Context;

        if (context is null)
        {
            return false;
        }

        // Keeps the tick count and marks it UTC without shifting the clock, so the year, month and
        // day used below are the stored calendar date.
        var dateUTC = new DateTime(calendarData.ExpiryDate.Ticks, DateTimeKind.Utc);
        var hour = calendarData.ReminderTime;

        // The device's default time zone is used for both the event fields and the millisecond
        // conversion, so the times shown match local wall-clock time.
        string? timeZoneId = Java.Util.TimeZone.Default.ID;

        var intent = new Intent(Intent.ActionInsert)
            .SetData(global::Android.Provider.CalendarContract.Events.ContentUri);
        // Calendar id 1 is passed as is, so no specific calendar is looked up.
        intent.PutExtra("calendar_id", 1);
        intent.PutExtra("title", calendarData.Title);
        intent.PutExtra("description", calendarData.Description);
        // The event lasts 10 minutes from ReminderTime on the expiry day; for example, hour 9
        // gives an event from 9:00 to 9:10 local time.
        intent.PutExtra("beginTime", GetDateTimeMS(dateUTC.Year, dateUTC.Month, dateUTC.Day, hour, 0));
        intent.PutExtra("endTime", GetDateTimeMS(dateUTC.Year, dateUTC.Month, dateUTC.Day, hour, 10));
        intent.PutExtra("eventTimezone", timeZoneId);
        intent.PutExtra("eventEndTimezone", timeZoneId);
        // NewTask is required because the activity is started from the application context, not
        // from an activity.
        intent.SetFlags(ActivityFlags.NewTask);
        context.StartActivity(intent);

        // True means only that the insert screen was opened, not that the user saved the event.
        return true;
    }

    /// <summary>
    /// Starts from the current moment in the default time zone and overwrites the date, hour and
    /// minute, so the seconds and milliseconds of now stay in the result.
    /// </summary>
    private long GetDateTimeMS(int yr, int month, int day, int hr, int min)
    {
        var c = Calendar.GetInstance(Java.Util.TimeZone.Default);

        c.Set(CalendarField.Date, day);
        c.Set(CalendarField.HourOfDay, hr);
        c.Set(CalendarField.Minute, min);
        // Java calendar months count from 0, so month 3 is stored as 2.
        c.Set(CalendarField.Month, month - 1);
        c.Set(CalendarField.Year, yr);

        return c.TimeInMillis;
    }

    // Method to check if a permission rationale should be shown
    public Task<bool> ShouldShowRequestPermissionRationaleAsync(string androidPermission)
    {
        // Returns true only when the permission is missing and Android reports that a rationale
        // should be shown, which requires a current activity.
        Context? context = Platform.CurrentActivity ?? Platform.AppContext;

        if (context is null)
        {
            return Task.FromResult(false);
        }
        bool hasPermission = ContextCompat.CheckSelfPermission(context, androidPermission) == Permission.Granted;
        if (hasPermission)
        {
            return Task.FromResult(false); // No need to show rationale if permission is granted
        }

        // Check if the activity instance is not null
        if (Platform.CurrentActivity is not null)
        {
            return Task.FromResult(ActivityCompat.ShouldShowRequestPermissionRationale(Platform.CurrentActivity, androidPermission));
        }

        return Task.FromResult(false);
    }

    public override async Task EnsurePermissionsAndAddEventAsync(CalendarData calendarData)
    {
        // Check for calendar permissions
        bool hasPermission = await CheckCalendarPermissionsAsync();

        // The toast and request run only when the permission check fails; otherwise the event is
        // added straight away.
        if (!hasPermission)
        {
            // Check if rationale should be shown
            bool readPermissionRationale = await ShouldShowRequestPermissionRationaleAsync(Manifest.Permission.ReadCalendar);

            // The toast is shown when Android reports no rationale for the read permission, before
            // the request is made.
            if (!readPermissionRationale)
            {
                await ShowToast("Need Calendar Permission", false);
            }

            // Request permissions
            hasPermission = await CheckAndRequestCalendarPermissionsAsync();

            // If the request is refused, an error is shown and no calendar screen is opened.
            if (!hasPermission)
            {
                await ShowError("Event cannot be added without Calendar permission.", "");
                return;
            }
        }

        // Attempt to add the event to the calendar
        bool success = await AddEventToCalendarAsync(calendarData);
     
        // The add step fails only when there is no application context.
        if (!success)
        {
            await ShowError("Failed to add an event. Please allow calendar modification for QLD Rego Check by going to permissions area of the app under settings.", "");
        }
    }

}
