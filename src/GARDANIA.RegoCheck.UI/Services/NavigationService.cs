using CommunityToolkit.Maui.Views;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;
using GARDANIA.RegoCheck.UI.Views;
using GARDANIA.RegoCheck.UI.Views.Popups;

namespace GARDANIA.RegoCheck.UI.Services;

/// <summary>
/// Provides navigation services for the application, including methods for navigating to different pages and displaying modal dialogs.
/// </summary>
public class NavigationService : INavigationService
{
    /// <summary>
    /// Maps a modal name to the page type that ShowModalAsync creates through its parameterless
    /// constructor.
    /// </summary>
    private readonly Dictionary<string, Type> _modalMappings = new Dictionary<string, Type>();

    /// <summary>
    /// Initializes a new instance of the <see cref="NavigationService"/> class and sets up modal mappings.
    /// </summary>
    public NavigationService()
    {
        _modalMappings.Add(Popups.FavouritesMenu, typeof(FavouritesMenuPopup));
    }

    /// <summary>
    /// Asynchronously pops the current page from the navigation stack.
    /// </summary>
    /// <returns>A task that represents the asynchronous pop operation.</returns>
    public async Task PopAsync()
    {
        // Two shells are supported: Shell, or an AppLayoutPage whose Detail hosts a
        // NavigationPage. With neither present, nothing happens.
        if (Shell.Current != null)
        {
            await Shell.Current!.Navigation.PopAsync();
        }
        else
        {
            if (Application.Current?.MainPage is AppLayoutPage layoutPage)
            {
                if (layoutPage.Detail is Microsoft.Maui.Controls.NavigationPage navigationPage)
                {
                    await navigationPage.PopAsync();
                }
            }
        }
    }

    /// <summary>
    /// Asynchronously navigates to a specific URL, either within the application or externally.
    /// </summary>
    /// <param name="url">The URL to navigate to.</param>
    /// <param name="isExternal">Indicates whether the URL is external.</param>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToWebUrl(string url, bool isExternal = false)
    {
        if (isExternal)
        {
            // Throws UriFormatException when url is not an absolute URI.
            await Launcher.OpenAsync(new Uri(url));
        }
        else
        {
            // In-app browsing pushes the browser page under Shell, or onto AppLayoutPage's Detail.
            if (Shell.Current != null)
            {
                await Shell.Current!.Navigation.PushAsync(new BrowerPage(url));
            }
            else if (Application.Current?.MainPage is AppLayoutPage layoutPage)
            {
                if (layoutPage.Detail is Microsoft.Maui.Controls.NavigationPage navigationPage)
                {
                    // Navigate to the specified URL within the app
                    BrowerPage page = new BrowerPage(url);
                    await navigationPage.PushAsync(page);
                }
            }
        }
    }

    /// <summary>
    /// Asynchronously navigates to a specific page within the application.
    /// </summary>
    /// <typeparam name="TPage">The type of the page to navigate to.</typeparam>
    /// <param name="parameters">Optional parameters to pass to the page.</param>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    private async Task NavigateAsync<TPage>(params object[] parameters) where TPage : Page
    {
        // The page comes from the container, so its lifetime depends on the registration; under
        // Shell it is used only to pick a route or to push AcceptTermsPage.
        TPage page = ServiceHelper.GetService<TPage>();

        if (page != null)
        {
            if (Shell.Current != null)
            {
                // If this is a shell page, then navigate to the shell page root
                if (page is HomePage)
                {
                    // The "//" prefix makes an absolute route, which resets the stack to that tab
                    // root rather than pushing.
                    await Shell.Current!.GoToAsync("//Home");
                }
                else if (page is SearchPage)
                {
                    await Shell.Current!.GoToAsync("//Search");
                }
                else if (page is SearchHistoryPage)
                {
                    await Shell.Current!.GoToAsync("//SearchHistory");
                }
                else if (page is FavoritesPage)
                {
                    await Shell.Current!.GoToAsync("//Favourites");
                }
                else if (page is SearchResultPage)
                {
                    // Without a SearchResult as the first parameter, the navigation is silently
                    // skipped.
                    if (parameters is { Length: > 0 })
                    {
                        var result = parameters[0] as SearchResult;

                        if (result != null)
                        {
                            // Get the SearchResultViewModel and set the parameters
                            SearchResultViewModel searchResultViewModel = ServiceHelper.GetService<SearchResultViewModel>();

                            if (searchResultViewModel != null)
                            {
                                searchResultViewModel.SearchResult = result;
                                // A new page is built around the container view model, and the
                                // resolved page instance is left unused.
                                SearchResultPage resultPage = new SearchResultPage(searchResultViewModel);
                                await Shell.Current!.Navigation.PushAsync(resultPage);
                            }
                        }
                    }
                }
                else if (page is AcceptTermsPage)
                {
                    await Shell.Current!.Navigation.PushAsync(page);
                }
            }
            else
            {
                if (Application.Current?.MainPage is AppLayoutPage layoutPage)
                {
                    // As under Shell, the result page is built around a view model that holds the
                    // result before the page binds.
                    if (page is SearchResultPage && parameters is { Length: > 0 } && parameters[0] is SearchResult result)
                    {
                        SearchResultViewModel searchResultViewModel = ServiceHelper.GetService<SearchResultViewModel>();
                        searchResultViewModel.SearchResult = result;
                        page = (TPage)(Page)new SearchResultPage(searchResultViewModel);
                    }

                    // In the flyout layout, every page replaces Detail with a fresh
                    // NavigationPage, which clears back history; closing the flyout follows.
                    layoutPage.Detail = new Microsoft.Maui.Controls.NavigationPage(page);
                    layoutPage.IsPresented = false;
                }
            }
        }
    }

    /// <summary>
    /// Asynchronously navigates to the home page.
    /// </summary>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToHome()
    {
        await NavigateAsync<HomePage>();
    }

    /// <summary>
    /// Asynchronously navigates to the search page.
    /// </summary>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToSearch()
    {
        await NavigateAsync<SearchPage>();
    }

    /// <summary>
    /// Asynchronously navigates to the search result page with the specified result.
    /// </summary>
    /// <param name="result">The search result to display.</param>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToSearchResult(SearchResult result)
    {
        await NavigateAsync<SearchResultPage>(result);
    }

    /// <summary>
    /// Asynchronously shows a search failed popup with the specified error message.
    /// </summary>
    /// <param name="errormessage">The error message to display.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task NavigateToSearchFailedPopup(string errormessage)
    {
        // Requires Application.Current and MainPage; the null-forgiving operators throw when
        // either is missing.
        await Application.Current!.MainPage!.ShowPopupAsync(new SearchFailedPopup(errormessage));
    }

    /// <summary>
    /// Asynchronously navigates to the search history page.
    /// </summary>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToSearchHistory()
    {
        await NavigateAsync<SearchHistoryPage>();
    }

    /// <summary>
    /// Asynchronously navigates to the favorites page.
    /// </summary>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToFavorites()
    {
        await NavigateAsync<FavoritesPage>();
    }

    /// <summary>
    /// Asynchronously shows the favorites menu popup with the specified favorite.
    /// </summary>
    /// <param name="favourite">The favorite to display in the popup.</param>
    /// <returns>A task that represents the asynchronous operation, containing the selected favorite menu action.</returns>
    public async Task<FavouriteMenuAction> NavigateToFavouritesPopup(Favourite favourite)
    {
        var result = await Application.Current!.MainPage!.ShowPopupAsync(new FavouritesMenuPopup(favourite));

        FavouriteMenuAction action = FavouriteMenuAction.None;

        if (result != null)
        {
            // A null result, from a dismissed popup, maps to None. Any other value must box a
            // FavouriteMenuAction or the cast throws.
            action = (FavouriteMenuAction)result;
        }

        return action;
    }

    /// <summary>
    /// Asynchronously shows the search history menu popup with the specified search term.
    /// </summary>
    /// <param name="term">The search term to display in the popup.</param>
    /// <returns>A task that represents the asynchronous operation, containing the selected search history menu action.</returns>
    public async Task<SearchHistoryMenuAction> NavigateToSearchHistoryPopup(SearchTerm term)
    {
        var result = await Application.Current!.MainPage!.ShowPopupAsync(new SearchHistoryMenuPopup(term));

        SearchHistoryMenuAction action = SearchHistoryMenuAction.None;

        if (result != null)
        {
            // A null result maps to None, and any other result must box a SearchHistoryMenuAction.
            action = (SearchHistoryMenuAction)result;
        }

        return action;
    }

    /// <summary>
    /// Asynchronously displays an alert dialog with the specified title, message, and buttons.
    /// </summary>
    /// <param name="title">The title of the alert dialog.</param>
    /// <param name="message">The message to display in the alert dialog.</param>
    /// <param name="accept">The text for the accept button.</param>
    /// <param name="cancel">The text for the cancel button. If not provided, only the accept button is shown.</param>
    /// <returns>A task that represents the asynchronous operation, containing a boolean indicating whether the user accepted the dialog.</returns>
    public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel = "")
    {
        // With no cancel text only one button is shown, so the result is always true.
        if (string.IsNullOrWhiteSpace(cancel))
        {
            await Application.Current!.MainPage!.DisplayAlert(title, message, accept);
            return true;
        }
        else
        {
            return await Application.Current!.MainPage!.DisplayAlert(title, message, accept, cancel);
        }
    }

    /// <summary>
    /// Asynchronously navigates to the accept terms page.
    /// </summary>
    /// <returns>A task that represents the asynchronous navigation operation.</returns>
    public async Task NavigateToAcceptTerms()
    {
        await NavigateAsync<AcceptTermsPage>();
    }

    /// <summary>
    /// Asynchronously shows a modal dialog with the specified modal name.
    /// </summary>
    /// <param name="modalName">The name of the modal to show.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task ShowModalAsync(string modalName)
    {
        if (_modalMappings.TryGetValue(modalName, out var pageType))
        {
            // Creation goes through reflection, so the mapped type needs a parameterless
            // constructor. Outside Shell, the modal is skipped.
            if (pageType != null)
            {
                if (Activator.CreateInstance(pageType) is Page page && Shell.Current != null)
                {
                    await Shell.Current!.Navigation.PushModalAsync(page);
                }
            }
        }
    }

    /// <summary>
    /// Asynchronously shows an action sheet with the specified actions ID.
    /// </summary>
    /// <param name="actionsId">The ID of the actions to display.</param>
    /// <returns>A task that represents the asynchronous operation, containing the command data.</returns>
    public async Task<CommandData?> ShowActionsAsync(string actionsId)
    {
        CommandData data = new CommandData();
        data.Id = actionsId;

        if (actionsId == Popups.FavouritesMenu)
        {
            // Shown on the main page, Shell or the flyout layout alike. The result is the tapped
            // button's text, or "Cancel".
            string result = await Application.Current!.MainPage!.DisplayActionSheet("Favourite options", "Cancel", null, new string[3] { "Option 1", "Option 2", "Option 3" });

            data.Data = result;
        }

        // Ids other than FavouritesMenu return data with only Id set.
        return data;
    }
}
