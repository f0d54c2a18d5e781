/*
 * Backs the popup opened for one kept search. It shows the term's list title and offers view,
 * delete and cancel. Each command raises ClosePopup with a SearchHistoryMenuAction, so the code
 * showing the popup must subscribe to learn which was chosen.
 */
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// A kept search's menu popup; each choice closes it through ClosePopup with its action.
/// </summary>
public class SearchHistoryPopupViewModel : BaseViewModel
{
    public SearchHistoryPopupViewModel() : base("")
    {
    }

    /// <summary>
    /// Raised once per tap; the subscriber closes the view and acts on the action.
    /// </summary>
    public event EventHandler<SearchHistoryMenuEventArgs> ClosePopup;

    public SearchTerm SearchTerm { get; set; }

    public string Heading => GetLocalizedString("SearchHistoryPopupHeading");

    /// <summary>
    /// A fixed English title, unlike the localized heading and delete texts.
    /// </summary>
    public string SearchHistoryMenuViewTItle => "View";

    public string ViewSearchHistoryListTitle => SearchTerm?.ListTitle;

    public string SearchHistoryMenuDeleteTitle => GetLocalizedString("SearchHistoryPopupDeleteTitle");

    public string DeleteSearchHistoryListTitle => GetLocalizedString("SearchHistoryPopupDeleteMessage");

    public ICommand ViewSearchHistoryCommand => new Command(() => Close(SearchHistoryMenuAction.Search));

    public ICommand DeleteSearchHistoryCommand => new Command(() => Close(SearchHistoryMenuAction.Delete));

    public ICommand CancelCommand => new Command(() => Close(SearchHistoryMenuAction.None));

    private void Close(SearchHistoryMenuAction action)
    {
        // With no subscriber the tap is lost; the event carries only the action, so the subscriber
        // keeps its own reference to the SearchTerm.
        ClosePopup?.Invoke(this, new SearchHistoryMenuEventArgs { Action = action });
    }
}
