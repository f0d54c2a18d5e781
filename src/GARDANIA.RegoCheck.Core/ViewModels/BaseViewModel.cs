using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// Shared state and the search flow for every page's view model. Services come from
/// ServiceHelper, so a view model can be created without the container.
/// </summary>
public abstract class BaseViewModel : IViewModel, INotifyPropertyChanged
{
    protected INavigationService _navigationService;
    protected IDatabaseService _databaseService;
    private readonly IResourceService _resourceService;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler RefreshView;

    protected BaseViewModel(string title)
    {
        _navigationService = ServiceHelper.GetService<INavigationService>();
        _databaseService = ServiceHelper.GetService<IDatabaseService>();
        _resourceService = ServiceHelper.GetService<IResourceService>();
        _title = title;
    }

    string _title;
    public string Title
    {
        get => _title;
        set { _title = value; OnPropertyChanged(nameof(Title)); }
    }

    bool _isBusy;
    public bool IsBusy
    {
        get => _isBusy;
        set { _isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// The RegoCheck resource text for the key, or the default when the key has none.
    /// </summary>
    protected string GetLocalizedString(string key, string defaultValue = "")
    {
        var value = _resourceService?.GetString(key);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    /// <summary>
    /// Asks the bound view to redraw.
    /// </summary>
    public void Refresh()
    {
        RefreshView?.Invoke(this, EventArgs.Empty);
    }

    public virtual void ResetState()
    {
    }

    public virtual void InitializeData(IDictionary<string, object> data)
    {
    }

    public ICommand SearchCommand => new Command<SearchRequest>(async (request) => await Search(request));

    /// <summary>
    /// Opens an address in the phone's browser under Shell, and inside the app under the flyout
    /// layout, which hosts the in-app browser page.
    /// </summary>
    protected Task OpenWebUrl(string url)
    {
        return _navigationService.NavigateToWebUrl(url, Shell.Current != null);
    }

    /// <summary>
    /// Searches only once the terms of use are accepted. A valid result is kept in the search
    /// history and shown; anything else shows the failed popup with the message that came back.
    /// </summary>
    protected async Task Search(SearchRequest request)
    {
        var appSettingsService = ServiceHelper.GetService<IAppSettingsService>();
        if (!appSettingsService.AcceptedTerms)
        {
            await _navigationService.NavigateToAcceptTerms();
            return;
        }

        IsBusy = true;
        var response = await ServiceHelper.GetService<DataClient>().SearchClient(request);
        IsBusy = false;

        var result = response.Result;
        if (response.IsSuccess && result != null && result.IsValid)
        {
            var now = DateTime.Now;
            await _databaseService.AddOrUpdateSearchTerm(new SearchTerm
            {
                Plate = result.PlateNumber,
                VIN = result.VIN,
                ItemGuid = Guid.NewGuid().ToString(),
                SearchedDate = now,
                UpdateDate = now,
                SearchedItemDescription = result.Description,
                Description = result.Description,
                VINSINHINLabel = result.VINSINHINLabel
            });
            await _databaseService.CleanupSearchTerms();

            var settings = ServiceHelper.GetService<AppConfig>().Settings;
            result.ShowSearchAgainButton = request.ShowSearchAgainButton;
            // Renewal is offered for a registration that is current or has expired.
            result.ShowRenewNowButton = result.Status == settings.StatusRegistered || result.Status == settings.StatusExpired;
            await _navigationService.NavigateToSearchResult(result);
        }
        else
        {
            await _navigationService.NavigateToSearchFailedPopup(response.IsSuccess ? result?.ErrorMessage : response.ErrorMessage);
        }
    }

    /// <summary>
    /// Searches a kept item again by its plate, or by its VIN when it has no plate.
    /// </summary>
    protected Task SearchAgain(string plate, string vin)
    {
        var byPlate = !string.IsNullOrEmpty(plate);
        return Search(new SearchRequest
        {
            SearchBy = byPlate ? SearchByOption.ByPlate : SearchByOption.ByVIN,
            Plate = byPlate ? plate : null,
            VIN = byPlate ? null : vin
        });
    }
}
