/*
 * Shows the favourites page bound to an injected view model, which also supplies its commands. A
 * "Clear all" toolbar button is rebuilt whenever the view model reports a property change,
 * favourites load when the page loads, and the hardware back button goes to the home page.
 */
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;


namespace GARDANIA.RegoCheck.UI.Views;

public partial class FavoritesPage : ContentPage
{
    private readonly FavouritesViewModel _viewModel;

    public FavoritesPage(FavouritesViewModel viewModel)
    {
        InitializeComponent();
        _viewModel = viewModel;
        BindingContext = _viewModel;

        // Any property change, not only HasItems, triggers a full toolbar rebuild.
        viewModel.PropertyChanged += ViewModel_PropertyChanged;
        RefreshToolbarItems();
    }

    private void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        RefreshToolbarItems();
    }

    private void RefreshToolbarItems()
    {
        // Clearing first keeps repeated rebuilds from stacking duplicate buttons.
        ToolbarItems.Clear();

        if (_viewModel.HasItems)
        {
            // Android gets an uppercased label; other platforms keep normal casing.
            if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Text = "Clear all".ToUpper(),
                    Command = _viewModel.ClearAllCommand
                });
            }
            else
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Text = "Clear all",
                    Command = _viewModel.ClearAllCommand
                });
            }
        }
    }

    protected override bool OnBackButtonPressed()
    {
        var navigationService = ServiceHelper.GetService<INavigationService>();
        navigationService.NavigateToHome();
        // Returning true marks the back press as handled, so the default back navigation does not
        // run.
        return true;
    }

    private async void Page_Loaded(object sender, EventArgs e)
    {
        await _viewModel.LoadFavourites();
    }
}
