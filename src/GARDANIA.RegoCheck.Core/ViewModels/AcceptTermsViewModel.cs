using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The terms of use gate. Accepting stores the choice and returns to the page that asked;
/// declining shows why searching stays locked and returns home.
/// </summary>
public class AcceptTermsViewModel : BaseViewModel
{
    private readonly IAppSettingsService _appSettingsService;
    private readonly AppConfig _config;

    public AcceptTermsViewModel(IAppSettingsService appSettingsService, AppConfig config) : base("")
    {
        _appSettingsService = appSettingsService;
        _config = config;
        Title = GetLocalizedString("AcceptTermsPageTitle");
    }

    public string AcceptTermsTitle => GetLocalizedString("AcceptTermsTitle");

    public string AcceptTermsMessage => GetLocalizedString("AcceptTermsMessage");

    public string ViewTermsText => GetLocalizedString("ViewTermsText");

    public ICommand ViewTermsOnlineCommand => new Command(async () => await OpenWebUrl(_config.Urls.TermsOfUseUrl));

    public ICommand AcceptTermsCommand => new Command(async () =>
    {
        _appSettingsService.AcceptedTerms = true;
        await _navigationService.PopAsync();
    });

    public ICommand DeclineTermsCommand => new Command(async () =>
    {
        _appSettingsService.AcceptedTerms = false;
        await ShowDeclinedMessage();
        await _navigationService.NavigateToHome();
    });

    public ICommand BackCommand => new Command(CheckTermsAccepted);

    /// <summary>
    /// Leaves the page once the terms are accepted; until then it tells the person why they stay.
    /// </summary>
    public async void CheckTermsAccepted()
    {
        if (_appSettingsService.AcceptedTerms)
        {
            await _navigationService.PopAsync();
        }
        else
        {
            await ShowDeclinedMessage();
        }
    }

    private Task ShowDeclinedMessage()
    {
        return _navigationService.DisplayAlert(GetLocalizedString("TermsOfUseDeclinedTitle"), GetLocalizedString("TermsOfUseDeclinedMessage"), "OK");
    }
}
