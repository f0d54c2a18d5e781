/*
 * Builds the flyout menu once in the constructor and maps a tapped entry to a navigation call by
 * its position in MenuItems. Home starts selected. OnMenuItemSelected is async void, so its caller
 * cannot await it, and an exception from navigation does not reach that caller.
 */
using System.Collections.ObjectModel;
using MenuItem = GARDANIA.RegoCheck.Core.Models.MenuItem;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The flyout layout's menu: Home, Search, Search History and Favourites, in that order.
/// </summary>
public class MenuViewModel : BaseViewModel
{
    public ObservableCollection<MenuItem> MenuItems { get; }

    public MenuViewModel() : base("")
    {
        Title = GetLocalizedString("MenuHeaderTitle");
        MenuItems = new ObservableCollection<MenuItem>
        {
            new MenuItem { Title = GetLocalizedString("MainViewMenuHome"), Icon = "ic_home.png", IsSelected = true },
            new MenuItem { Title = GetLocalizedString("MainViewMenuSearch"), Icon = "ic_magnify.png" },
            new MenuItem { Title = GetLocalizedString("MainViewMenuSearchHistory"), Icon = "ic_history.png" },
            new MenuItem { Title = GetLocalizedString("MainViewMenuFavourites"), Icon = "ic_star_grey.png" }
        };
        // Set through the field, so no change is raised during construction; only Home's
        // IsSelected is true, and nothing here updates IsSelected later.
        _selectedItem = MenuItems[0];
    }

    MenuItem _selectedItem;
    public MenuItem SelectedItem
    {
        get => _selectedItem;
        set { _selectedItem = value; OnPropertyChanged(nameof(SelectedItem)); }
    }

    /// <summary>
    /// Navigates to the page of the chosen entry.
    /// </summary>
    public async void OnMenuItemSelected(MenuItem item)
    {
        SelectedItem = item;
        // Position decides the page, so reordering MenuItems changes where each entry leads.
        switch (MenuItems.IndexOf(item))
        {
            // An item that is not in the list gives -1 and matches no case, so nothing navigates,
            // though it still becomes SelectedItem.
            case 0:
                await _navigationService.NavigateToHome();
                break;
            case 1:
                await _navigationService.NavigateToSearch();
                break;
            case 2:
                await _navigationService.NavigateToSearchHistory();
                break;
            case 3:
                await _navigationService.NavigateToFavorites();
                break;
        }
    }
}
