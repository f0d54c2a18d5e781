/*
 * Shows a menu popup for one favourite, with its bindings served by a view model that holds that
 * favourite; when the view model raises ClosePopup, the popup closes and passes the event's action
 * back as its result.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.ViewModels;

namespace GARDANIA.RegoCheck.UI.Views.Popups;

public partial class FavouritesMenuPopup : Popup
{
    FavouritePopupViewModel _viewModel;

    public FavouritesMenuPopup(Favourite favourite)
    {
        InitializeComponent();
        _viewModel = new FavouritePopupViewModel();
        // Set before the BindingContext assignment, so bindings see the favourite when they first
        // resolve.
        _viewModel.Favourite = favourite;
        _viewModel.ClosePopup += async (s, e) => await _viewModel_ClosePopup(s, e);
        BindingContext = _viewModel;
    }

    private async Task _viewModel_ClosePopup(object sender, FavouriteMenuEventArgs e)
    {
        var token = new CancellationTokenSource();
        // e.Action becomes the popup's result for whoever awaits it.
        await this.CloseAsync(e.Action, token.Token);
    }
}
