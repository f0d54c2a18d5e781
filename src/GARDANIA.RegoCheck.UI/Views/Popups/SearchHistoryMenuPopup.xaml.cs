/*
 * Shows a popup menu for one search-history entry, bound to a new view model holding that term;
 * when the view model raises ClosePopup, the popup closes and returns the event's Action as its
 * result.
 */
using CommunityToolkit.Maui.Views;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.ViewModels;


namespace GARDANIA.RegoCheck.UI.Views.Popups;
public partial class SearchHistoryMenuPopup : Popup
{
    private readonly SearchHistoryPopupViewModel _viewModel;

    public SearchHistoryMenuPopup(SearchTerm term)
	{
		InitializeComponent();

        _viewModel = new SearchHistoryPopupViewModel
        {
            SearchTerm = term,
        };
        _viewModel.ClosePopup += async (s, e) =>  await _viewModel_ClosePopup(s, e);
        this.BindingContext = _viewModel;
    }

    private async Task _viewModel_ClosePopup(object? sender, SearchHistoryMenuEventArgs e)
    {
        var cts = new CancellationTokenSource();
        // The token source is never cancelled, so nothing aborts the close.
        await CloseAsync(e.Action, cts.Token);
    }
}
