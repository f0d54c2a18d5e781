/*
 * Platform features the shared code reaches through one interface: clipboard access, toast and
 * error messages, calendar permission checks and event creation, local document paths, and app
 * version and message checks. Calendar data arrives as a CalendarData model.
 */
using System.Threading.Tasks;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Services
{
    public interface IAppService
    {
        Task<string> CopyFromClipboard();
        Task CopyToClipboard(string text);
        Task ShowToast(string message, bool longDuration = false);
        Task<bool> CheckCalendarPermissionsAsync();
        Task<bool> CheckAndRequestCalendarPermissionsAsync();
        Task<bool> AddEventToCalendarAsync(CalendarData calendarData);
        Task EnsurePermissionsAndAddEventAsync(CalendarData calendarData);
        Task ShowError(string message, string title = "");
        Task<AppVersion> GetAppVersion();
        Task<VersionStatus> UpdateApplicationVersionStatus();
        Task CheckForAppUpdates();
        string GetDocumentPath(string fileName);
        Task CheckForAppMessages();
    }
}
