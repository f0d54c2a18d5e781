/*
 * Supplies the landing page's localized button texts and three commands. One navigates to the
 * search page, and two open configured web addresses through OpenWebUrl, which chooses the browser
 * by layout. No data is loaded, and every text is read from resources each time it is accessed.
 */
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The landing page: the search and online services buttons and the terms of use link.
/// </summary>
public class HomeViewModel : BaseViewModel
{
    /// <summary>
    /// Source of the online services and terms of use addresses, read when a command runs.
    /// </summary>
    private readonly AppConfig _config;

    public HomeViewModel(AppConfig config) : base("")
    {
        _config = config;
        Title = GetLocalizedString("MainViewMenuHome", "Home");
    }

    public string LandingViewSearchButtonTitle => GetLocalizedString("LandingViewSearchButtonTitle");

    public string LandingViewSearchButtonSubtitle => GetLocalizedString("LandingViewSearchButtonSubtitle");

    public string LandingViewOnlineServicesButtonTitle => GetLocalizedString("LandingViewOnlineServicesButtonTitle");

    public string LandingViewOnlineServicesButtonSubtitle => GetLocalizedString("LandingViewOnlineServicesButtonSubtitle");

    public string ViewTermsText => GetLocalizedString("ViewTermsText");

    /// <summary>
    /// Each read of a command property builds a new Command, so a binding keeps the instance it
    /// fetched.
    /// </summary>
    public ICommand NavigateToRegoCheckCommand => new Command(async () => await _navigationService.NavigateToSearch());

    public ICommand NavigateToOnlineServicesCommand => new Command(async () => await OpenWebUrl(_config.Urls.OnlineServicesUrl));

    public ICommand NavigateToViewTermsCommand => new Command(async () => await OpenWebUrl(_config.Urls.TermsOfUseUrl));
}
