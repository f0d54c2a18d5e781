/*
 * Screen navigation and dialogs for the view models: moving between the home, search, result,
 * history, favourites and terms screens, opening web URLs, and showing alerts, modals and action
 * lists. The two item popups return the menu action chosen for a favourite or a history entry.
 */
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Services
{
    public interface INavigationService
    {
        Task PopAsync();
        Task NavigateToHome();
        Task NavigateToSearch();
        Task NavigateToAcceptTerms();
        Task NavigateToSearchResult(SearchResult result);
        Task NavigateToSearchFailedPopup(string errormessage);
        Task NavigateToSearchHistory();
        Task NavigateToFavorites();
        Task NavigateToWebUrl(string url, bool isExternal = false);
        Task ShowModalAsync(string modalName);
        Task<CommandData> ShowActionsAsync(String actionsId);
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel = "");
        Task<FavouriteMenuAction> NavigateToFavouritesPopup(Favourite favourite);
        Task<SearchHistoryMenuAction> NavigateToSearchHistoryPopup(SearchTerm term);
    }
}
