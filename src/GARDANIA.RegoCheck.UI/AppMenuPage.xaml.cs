/*
 * Shows the app menu bound to a MenuViewModel taken from the service helper, and on each selection
 * passes the chosen item to the view model and then flags as selected only the items whose Title
 * matches it.
 */
using System.Linq;

using Microsoft.Maui.Controls;

using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.ViewModels;
using GARDANIA.RegoCheck.Core.Helpers;

using MenuItem = GARDANIA.RegoCheck.Core.Models.MenuItem;

namespace GARDANIA.RegoCheck.UI
{
    public partial class AppMenuPage : ContentPage
    {
        /// <summary>
        /// Stays null when the service helper returns no view model, and the page then keeps its
        /// default binding context.
        /// </summary>
        MenuViewModel? _viewModel;

        public AppMenuPage()
        {
            InitializeComponent();
            
            _viewModel = ServiceHelper.GetService<MenuViewModel>();
            // Set BindingContext if viewModel is not null
            if (_viewModel != null)
            {
                BindingContext = _viewModel;
            }
        }

        void OnMenuItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection has no current item and is ignored.
            if (e.CurrentSelection.FirstOrDefault() is not MenuItem currentMenuItem)
                return;
            if(e.PreviousSelection.FirstOrDefault() is MenuItem previousMenuItem){
                // Reselecting an item with the previous item's title does nothing.
                if(currentMenuItem.Title == previousMenuItem.Title)
                    return;
                previousMenuItem.IsSelected = false;
                OnPropertyChanged("previous");
            }
            else{
                // With no previous selection, picking Home is skipped when the view model already
                // has Home selected.
                if(currentMenuItem.Title == "Home" && _viewModel?.SelectedItem?.Title == "Home"){
                  return;
                }
            }
            
            _viewModel.OnMenuItemSelected(currentMenuItem);
            foreach (var item in _viewModel.MenuItems)
            {
                // Matching is by Title, so every item sharing that title is flagged.
                item.IsSelected = item.Title == currentMenuItem.Title;
            }
            AppMenu.ItemsSource = _viewModel.MenuItems;
        }
    }
}
