/*
 * A MAUI page that binds its XAML to an injected view model and turns the hardware back press into
 * a call to the view model's terms check instead of leaving the page.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using GARDANIA.RegoCheck.Core.ViewModels;

namespace GARDANIA.RegoCheck.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcceptTermsPage : ContentPage
    {
        AcceptTermsViewModel _viewModel;
        public AcceptTermsPage(AcceptTermsViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            BindingContext = _viewModel;
        }
        protected override bool OnBackButtonPressed()
        {
            // block back button
            _viewModel.CheckTermsAccepted();
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
