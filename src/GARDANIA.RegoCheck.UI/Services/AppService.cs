using CommunityToolkit.Maui.Alerts;
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services;

/// <summary>
/// Platform-specific subclasses supply the calendar operations; the shared services are resolved
/// from the service locator at construction, so they must be registered before any subclass is
/// created.
/// </summary>
public abstract class AppService : IAppService
{
    private AppConfig _appConfig;
    private DataClient _dataClient;
    private IResourceService _resourceService;
    private INavigationService _navigationService;

    public AppService()
    {
        _navigationService = ServiceHelper.GetService<INavigationService>();
        _dataClient = ServiceHelper.GetService<DataClient>();
        _appConfig = ServiceHelper.GetService<AppConfig>();
        _resourceService = ServiceHelper.GetService<IResourceService>();
    }

    public async Task CopyToClipboard(string text)
    {
         await Clipboard.Default.SetTextAsync(text);
    }

    public async Task<string> CopyFromClipboard()
    {
        string text = await Clipboard.Default.GetTextAsync();
        // Callers always receive a string, with an empty clipboard mapped to "".
        return text ?? "";
    }

    private bool isToastVisible = false;

    /// <summary>
    /// Displays a toast notification on the screen. In the event a toast notification is already visible,
    /// the new toast is ignored.
    /// </summary>
    /// <param name="message">Message to be shown in toast notification</param>
    /// <param name="longDuration">When false, toast duration is shortened.</param>
    public async Task ShowToast(string message, bool longDuration = false)
    {
        // This flag drops any toast requested while another is still showing, so toasts never
        // queue or stack.
        if (!isToastVisible)
        {
            isToastVisible = true;
            try
            {
                // Exceptions from showing the toast are swallowed, so a failed toast never reaches
                // the caller.
                await Toast.Make(message, longDuration ? CommunityToolkit.Maui.Core.ToastDuration.Long : CommunityToolkit.Maui.Core.ToastDuration.Short).Show();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reset in finally so a failed toast cannot leave the flag set and block every
                // later toast.
                isToastVisible = false;
            }
        }
    }

    public async Task ShowError(string message, string title = "")
    {
        // A null, empty or whitespace title falls back to "Error".
        if (string.IsNullOrWhiteSpace(title)) title = "Error";
        await _navigationService.DisplayAlert(title, message, "OK");
    }

    public abstract Task<bool> CheckCalendarPermissionsAsync();

    public abstract Task<bool> CheckAndRequestCalendarPermissionsAsync();

    public abstract Task<bool> AddEventToCalendarAsync(CalendarData data);

    public abstract Task EnsurePermissionsAndAddEventAsync(CalendarData calendarData);

    /// <summary>
    /// Checks the application version status.
    /// </summary>
    /// <returns>The application version status.</returns>
    public async Task<VersionStatus> UpdateApplicationVersionStatus()
    {
        try
        {
            // Once Ok is reached it is cached for the app session and the API is not queried
            // again.
            if (App.ApplicationVersionStatus == VersionStatus.Ok)
                return App.ApplicationVersionStatus;

            // Set to Unknown before the request so that a failure part way through leaves the
            // status Unknown rather than stale.
            App.ApplicationVersionStatus = VersionStatus.Unknown;

            AppVersion version = await _dataClient.GetAppVersion();
            // The API's version for the running platform is compared.
            if ((DeviceInfo.Platform == DevicePlatform.iOS ? version.IOS : version.Android) > App.CurrentVersion)
            {
                App.ApplicationVersionStatus = VersionStatus.RequiresUpdate;
            }

            // Any status that is not RequiresUpdate at this point becomes Ok.
            if (App.ApplicationVersionStatus != VersionStatus.RequiresUpdate)
            {
                App.ApplicationVersionStatus = VersionStatus.Ok;
            }

            return App.ApplicationVersionStatus;
        }
        catch (Exception)
        {
            // Any failure, including a network error, reports Unknown, so CheckForAppUpdates tries
            // again on its next call.
            App.ApplicationVersionStatus = VersionStatus.Unknown;
            return App.ApplicationVersionStatus;
        }
    }

    /// <summary>
    /// Gets the application version information from the API.
    /// </summary>
    /// <returns>The application version information.</returns>
    public async Task<AppVersion> GetAppVersion()
    {
        return await _dataClient.GetAppVersion();
    }

    /// <summary>
    /// Checks for application updates. If an update is available and has not been declined, it will show an update message.
    /// </summary>
    public async Task CheckForAppUpdates()
    {
        try
        {
            // Unknown triggers a fresh check. A RequiresUpdate status already known shows the
            // prompt again only while ShowedUpdateMessage is false; ShowUpdateMessage itself never
            // sets that flag.
            if (App.ApplicationVersionStatus == VersionStatus.Unknown)
            {
                // Check update
                VersionStatus res = await UpdateApplicationVersionStatus();

                // Show Update
                if (res == VersionStatus.RequiresUpdate)
                {
                    await ShowUpdateMessage();
                }
            }
            else if (App.ApplicationVersionStatus == VersionStatus.RequiresUpdate && !App.ShowedUpdateMessage)
            {
                // Show Update
                await ShowUpdateMessage();
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Checks for application messages and shows them if any are available.
    /// </summary>
    public async Task CheckForAppMessages()
    {
        // Failures fetching or showing messages are swallowed so they never interrupt the caller.
        try
        {
            // Show messages
            await ShowAppMessages();
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Gets the localized string for the specified resource key.
    /// </summary>
    /// <param name="key">The resource key.</param>
    /// <returns>The localized string.</returns>
    private string GetLocalizedString(string key)
    {
        // A missing resource yields "", so a missing key shows an empty alert title or message
        // instead of throwing.
        return _resourceService.GetString(key) ?? "";
    }

    /// <summary>
    /// Shows the application update message and handles user actions.
    /// </summary>
    private async Task ShowUpdateMessage()
    {
        // After the user picks Ignore once, the prompt is suppressed for as long as
        // DeclinedUpdated stays set.
        if (!App.DeclinedUpdated)
        {
            string updateTitle = GetLocalizedString("AppUpdateRequiredTitle");
            string updateMessage = GetLocalizedString("AppUpdateRequiredMessage");
            bool updateConfirmed = await _navigationService.DisplayAlert(updateTitle, updateMessage, "Update Now", "Ignore");

            if (updateConfirmed)
            {
                // On platforms other than Android and iOS, confirming opens nothing.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await Launcher.OpenAsync(new Uri(_appConfig.Urls.AndroidUpdateUrl));

                }
                else if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Launcher.OpenAsync(new Uri(_appConfig.Urls.AppStoreUpdateUrl));
                }
            }
            else
            {
                App.DeclinedUpdated = true;
            }
        }
    }

    /// <summary>
    /// Shows the application messages received from the API.
    /// </summary>
    private async Task ShowAppMessages()
    {
        // Every platform other than iOS is reported as "android".
        string platform = DeviceInfo.Platform == DevicePlatform.iOS ? "ios" : "android";

        // Resolved on each call rather than in the constructor.
        IDatabaseService databaseService = ServiceHelper.GetService<IDatabaseService>();

        // Get messages from API
        List<AppMessage> messages = await _dataClient.GetAppMessages(platform);

        // Get Views
        List<AppMessageView> dbMessages = await databaseService.GetAppMessageViews();

        // Compile a list of messages yet to view
        List<AppMessage> unviewedMessages = messages.Where(m => !dbMessages.Any(d => d.MessageId == m.Id)).ToList();

        // Alerts are shown one at a time in API order, each awaited before the next.
        foreach (var message in unviewedMessages)
        {
            string title = message.Title;
            string messageText = message.MessageBody;
            bool messageConfirmed = await _navigationService.DisplayAlert(title, messageText, "OK");

            // A message is recorded as viewed only when confirmed, so anything not recorded is
            // shown again on the next check.
            if (messageConfirmed)
            {
                await databaseService.AddOrUpdateAppMessageView(message);
            }
        }
    }

    /// <summary>
    /// Gets the document path for a given file name.
    /// </summary>
    /// <param name="fileName">The name of the file.</param>
    /// <returns>The full path to the document.</returns>
    public string GetDocumentPath(string fileName)
    {
        // Combines with the per-app private data directory; a rooted fileName would replace that
        // directory in the result.
        string fileDir = FileSystem.AppDataDirectory;
        return Path.Combine(fileDir, fileName);
    }
}
