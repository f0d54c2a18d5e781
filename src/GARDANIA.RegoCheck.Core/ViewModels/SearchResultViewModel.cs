/*
 * Presents one search result that the page has set on SearchResult. It shows labelled fields,
 * weights in kg and reminder and button flags derived from that result, and it reads and toggles
 * favourite state in the database. Calendar reminders for the registration and COI expiry are
 * built from the result, user settings and app config, then handed to the app service.
 * SearchResult must be set before InitializeData runs, or the favourite state stays unread.
 */
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// One search result: its fields, the favourite toggle, the copy of the VIN, calendar reminders
/// for the registration and COI expiry, and the links that follow a search.
/// </summary>
public class SearchResultViewModel : BaseViewModel
{
    private readonly IAppService _appService;
    private readonly IAppSettingsService _appSettingsService;
    private readonly AppConfig _config;

    public SearchResultViewModel(IAppService appService, IAppSettingsService appSettingsService, AppConfig config) : base("")
    {
        _appService = appService;
        _appSettingsService = appSettingsService;
        _config = config;
        Title = GetLocalizedString("SearchResultPageTitle", "Search Result");
    }

    /// <summary>
    /// Raises a change only for SearchResult itself; the derived properties below read it whenever
    /// a binding asks.
    /// </summary>
    SearchResult _searchResult;
    public SearchResult SearchResult
    {
        get => _searchResult;
        set
        {
            _searchResult = value;
            OnPropertyChanged(nameof(SearchResult));
        }
    }

    /// <summary>
    /// Starts false and is set by InitializeData and the favourite toggle; the star icon is its
    /// only exposure.
    /// </summary>
    bool _isFavourite;
    public string FavouriteImageSource => _isFavourite ? "ic_star.png" : "ic_star_border.png";

    public string PlateNumberLabel => GetLocalizedString("SearchResultsViewLblPlateNumber");
    /// <summary>
    /// Uses the result's own label with ": " added when it has one, so a label of "HIN" shows "HIN:
    /// "; otherwise the localized VIN label is used.
    /// </summary>
    public string VINLabel => string.IsNullOrWhiteSpace(SearchResult?.VINSINHINLabel) ? GetLocalizedString("SearchResultsViewLblVin") : $"{SearchResult.VINSINHINLabel}: ";
    public string AddCopyLabel => GetLocalizedString("SearchResultsViewBtnCopyVin");
    public string DescriptionLabel => GetLocalizedString("SearchResultsViewLblDescription");
    public string LAMLabel => GetLocalizedString("SearchResultsViewLblLam");
    public string ViewLAMRulesText => GetLocalizedString("ViewLamRules");
    public string PurposeOfUseLabel => GetLocalizedString("SearchResultsViewLblPurposeOfUse");
    public string StatusLabel => GetLocalizedString("SearchResultsViewLblStatus");
    public string GVMLabel => GetLocalizedString("SearchResultsViewLblGvm");
    public string GCMLabel => GetLocalizedString("SearchResultsViewLblGcm");
    public string ATMLabel => GetLocalizedString("SearchResultsViewLblAtm");
    public string TARELabel => GetLocalizedString("SearchResultsViewLblTare");
    public string NRTCLabel => GetLocalizedString("SearchResultsViewLblNrtc");
    public string ExpiryLabel => GetLocalizedString("SearchResultsViewLblExpiry");
    public string AddReminderLabel => GetLocalizedString("SearchResultsViewBtnAddReminder");
    public string CertificateOfInspectionLabel => GetLocalizedString("SearchResultsViewLblCoi");
    public string CertificateOfInspectionNumLabel => GetLocalizedString("SearchResultsViewLblCoiNum");
    public string SearchAgainButtonLabel => GetLocalizedString("SearchResultsViewBtnSearchAgain");
    public string PaynowButtonLabel => GetLocalizedString("SearchResultsViewBtnRenewNow");

    /// <summary>
    /// With no result these read " kg", since a null interpolates as empty text.
    /// </summary>
    public string GrossVehicleMass => $"{SearchResult?.GVM} kg";
    public string GrossCombinedMass => $"{SearchResult?.GCM} kg";
    public string TareWeight => $"{SearchResult?.Tare} kg";
    public string DateOfExpiry => SearchResult?.Expiry;
    public string COIDateOfExpiry => SearchResult?.COIExpiry;

    /// <summary>
    /// A reminder is offered only for an expiry still to come.
    /// </summary>
    public bool ShowReminder => SearchResult != null && SearchResult.DateOfExpiry > DateTime.Now;
    /// <summary>
    /// Needs HasCOI as well as a COI end date later than the device's local time at each read.
    /// </summary>
    public bool ShowCOIReminder => SearchResult != null && SearchResult.HasCOI && SearchResult.COIEOTExpiry > DateTime.Now;
    public bool ShowSearchAgainButton => SearchResult?.ShowSearchAgainButton ?? false;
    public bool ShowRenewNowButton => SearchResult?.ShowRenewNowButton ?? false;

    /// <summary>
    /// Reads whether the shown result is a favourite.
    /// </summary>
    public override async void InitializeData(IDictionary<string, object> data)
    {
        // The dictionary is ignored; without a result the favourite state is left false.
        if (SearchResult == null)
        {
            return;
        }
        // Looked up by the result's plate and VIN together.
        _isFavourite = await _databaseService.IsFavourite(SearchResult.PlateNumber, SearchResult.VIN);
        OnPropertyChanged(nameof(FavouriteImageSource));
    }

    public ICommand AddRemoveFavouriteCommand => new Command(async () =>
    {
        await _databaseService.AddOrRemoveFavourite(SearchResult);
        // Read back from the database after the toggle, not flipped locally, so the icon and the
        // toast follow what was stored.
        _isFavourite = await _databaseService.IsFavourite(SearchResult.PlateNumber, SearchResult.VIN);
        OnPropertyChanged(nameof(FavouriteImageSource));
        await _appService.ShowToast(GetLocalizedString(_isFavourite ? "SearchResultsViewFavouriteAdded" : "SearchResultsViewFavouriteRemoved"));
    });

    /// <summary>
    /// Copies the raw VIN to the clipboard, not its label.
    /// </summary>
    public ICommand CopyVINCommand => new Command(async () => await _appService.CopyToClipboard(SearchResult.VIN));

    public ICommand ViewLAMRulesCommand => new Command(async () => await OpenWebUrl(_config.Urls.IamRulesUrl));

    /// <summary>
    /// Formats the plate into {0} and the displayed expiry into {1}; the time of day comes from
    /// user settings and the days ahead from config.
    /// </summary>
    public ICommand AddReminderCommand => new Command(async () => await _appService.EnsurePermissionsAndAddEventAsync(new CalendarData
    {
        Title = GetLocalizedString("ReminderTitleDroid"),
        Description = string.Format(GetLocalizedString("ReminderDescriptionDroid"), SearchResult.PlateNumber, SearchResult.Expiry),
        ExpiryDate = SearchResult.DateOfExpiry,
        ReminderTime = _appSettingsService.ReminderTime,
        ReminderDays = _config.Settings.DefaultReminderDays
    }));

    /// <summary>
    /// The hour is written as "{time}:00", so a value of 9 gives "9:00"; the event is dated by
    /// COIEOTExpiry while its text shows COIExpiry.
    /// </summary>
    public ICommand AddCOIReminderCommand => new Command(async () => await _appService.EnsurePermissionsAndAddEventAsync(new CalendarData
    {
        Title = GetLocalizedString("CoiReminderTitle"),
        Description = string.Format(GetLocalizedString("CoiReminderDescription"), $"{_appSettingsService.COIReminderTime}:00", SearchResult.COIExpiry),
        ExpiryDate = SearchResult.COIEOTExpiry,
        IsCOI = true,
        ReminderTime = _appSettingsService.COIReminderTime,
        ReminderDays = _config.Settings.CoiDefaultReminderDays
    }));

    public ICommand CancelCommand => new Command(async () => await _navigationService.PopAsync());

    /// <summary>
    /// The button is visible only when Search set ShowRenewNowButton for a registered or expired
    /// status.
    /// </summary>
    public ICommand PaynowCommand => new Command(async () => await OpenWebUrl(_config.Urls.TncRenewNowUrl));
}
