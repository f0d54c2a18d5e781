/*
 * Lists the kept searches newest first and acts on them through the database service, reloading
 * the list after every change. The page has to call LoadSearchHistory to fill the list, which
 * starts empty. Searching again runs Search in the base view model, which checks the terms of use
 * first and, on success, saves the result as a new search term.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The kept searches, newest first: search one again, open its menu, delete it or clear them all.
/// </summary>
public class SearchHistoryViewModel : BaseViewModel
{
    public SearchHistoryViewModel() : base("")
    {
        Title = GetLocalizedString("SearchHistoryPageTitle", "Search History");
    }

    public ObservableCollection<SearchTerm> SearchHistory { get; private set; } = new ObservableCollection<SearchTerm>();

    public bool HasItems => SearchHistory.Count > 0;

    public bool HasNoItems => !HasItems;

    public string EmptyMessage => GetLocalizedString("SearchHistoryEmptyMessage");

    public async Task LoadSearchHistory()
    {
        IsBusy = true;
        var terms = await _databaseService.GetSearchTerms();
        // Replaces the collection instead of editing it; terms searched at 9:00, 11:00 and 10:00
        // show as 11:00, 10:00, 9:00.
        SearchHistory = new ObservableCollection<SearchTerm>(terms.OrderByDescending(t => t.SearchedDate));
        OnPropertyChanged(nameof(SearchHistory));
        // The empty-state flags derive from SearchHistory, so they are announced separately.
        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(HasNoItems));
        IsBusy = false;
    }

    public ICommand ClearAllCommand => new Command(async () =>
    {
        // Only OK clears the history; Cancel gives false and nothing changes.
        if (await _navigationService.DisplayAlert(GetLocalizedString("ClearHistoryTitle"), GetLocalizedString("ClearHistoryMessage"), "OK", GetLocalizedString("OptionsDialogCancel", "Cancel")))
        {
            await _databaseService.ClearSearchTerms();
            await LoadSearchHistory();
        }
    });

    public ICommand DeleteCommand => new Command<SearchTerm>(async (term) => await Delete(term));

    /// <summary>
    /// Searches by plate, or by VIN when the term has no plate; a successful search stores a
    /// SearchTerm with a new ItemGuid through AddOrUpdateSearchTerm.
    /// </summary>
    public ICommand NavigateToSearchResultCommand => new Command<SearchTerm>(async (term) => await SearchAgain(term.Plate, term.VIN));

    public ICommand ShowPopupCommand => new Command<SearchTerm>(async (term) =>
    {
        // Waits for the popup to close; None leaves the list as it is.
        var action = await _navigationService.NavigateToSearchHistoryPopup(term);
        if (action == SearchHistoryMenuAction.Search)
        {
            await SearchAgain(term.Plate, term.VIN);
        }
        else if (action == SearchHistoryMenuAction.Delete)
        {
            await Delete(term);
        }
    });

    /// <summary>
    /// Reloads after deleting, so the list and its empty state match the database.
    /// </summary>
    private async Task Delete(SearchTerm term)
    {
        await _databaseService.DeleteSearchTerm(term);
        await LoadSearchHistory();
    }
}
