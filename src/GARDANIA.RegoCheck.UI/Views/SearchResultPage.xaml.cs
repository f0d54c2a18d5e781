/*
 * Binds this MAUI page to the view model passed into its constructor, and has that view model load
 * its data when the page-loaded handler runs.
 */
using Microsoft.Maui.Controls;
using GARDANIA.RegoCheck.Core.ViewModels;

namespace GARDANIA.RegoCheck.UI.Views
{
    public partial class SearchResultPage : ContentPage
    {
        private readonly SearchResultViewModel _viewModel;

        public SearchResultPage(SearchResultViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            BindingContext = _viewModel;
        }

        private void PageLoaded(object sender, EventArgs e)
        {
            // The page supplies no input of its own, so InitializeData receives null.
            _viewModel.InitializeData(null);
        }
    }
}
