namespace GARDANIA.RegoCheck.UI.Views;

using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;

public partial class SearchHistoryPage : ContentPage
{
    private readonly SearchHistoryViewModel _viewModel;

    public SearchHistoryPage(SearchHistoryViewModel viewModel)
    {
        InitializeComponent();

        _viewModel = viewModel;
        this.BindingContext = _viewModel;
        viewModel.PropertyChanged += ViewModel_PropertyChanged;
        RefreshToolbarItems();
    }

    private void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        RefreshToolbarItems();
    }

    private void RefreshToolbarItems()
    {
        this.ToolbarItems.Clear();

        if (this._viewModel.HasItems)
        {

#if ANDROID
            this.ToolbarItems.Add(new ToolbarItem { Text = "Clear all".ToUpper(), Command = _viewModel.ClearAllCommand });
#else
            this.ToolbarItems.Add(new ToolbarItem { Text = "Clear all", Command = _viewModel.ClearAllCommand });
#endif
        }
    }

    protected override bool OnBackButtonPressed()
    {
        INavigationService navService = ServiceHelper.GetService<INavigationService>();
        navService.NavigateToHome();
        return true;
    }

    private async void Page_Loaded(object sender, EventArgs e)
    {
        await _viewModel.LoadSearchHistory();
    }
}
