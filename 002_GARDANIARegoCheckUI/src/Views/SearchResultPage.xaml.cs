using Microsoft.Maui.Controls;
using GARDANIA.RegoCheck.UI.ViewModels;

namespace GARDANIA.RegoCheck.UI.Views
{
    public partial class SearchResultPage : ContentPage
    {
        public SearchResultPage()
        {
            // Builds the XAML controls; their bindings show nothing until BindingContext is
            // assigned.
            InitializeComponent();
        }
    }
}
