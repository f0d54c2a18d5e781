/*
 * Lists the stored favourites newest first and acts on them through the database service,
 * rebuilding the list after every change. The page has to call LoadFavourites to fill the list;
 * until then it is empty and HasNoItems is true. Searching again goes through Search in the base
 * view model, which may open the terms page instead of searching.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The stored favourites: search one again, open its menu, delete it or clear them all.
/// </summary>
public class FavouritesViewModel : BaseViewModel
{
    public FavouritesViewModel() : base("")
    {
        Title = GetLocalizedString("FavouritesPageTitle", "Favourites");
    }

    public ObservableCollection<Favourite> Favourites { get; private set; } = new ObservableCollection<Favourite>();

    public bool HasItems => Favourites.Count > 0;

    public bool HasNoItems => !HasItems;

    public string EmptyMessage => GetLocalizedString("FavouritesEmptyMessage");

    public async Task LoadFavourites()
    {
        IsBusy = true;
        var favourites = await _databaseService.GetFavourites();
        // The collection is replaced, not edited, so bindings see the new list only through the
        // change raised next; favourites dated Monday, Wednesday and Tuesday show as Wednesday,
        // Tuesday, Monday.
        Favourites = new ObservableCollection<Favourite>(favourites.OrderByDescending(f => f.FavouritedDate));
        OnPropertyChanged(nameof(Favourites));
        // HasItems and HasNoItems are computed from Favourites, so they need their own
        // notifications.
        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(HasNoItems));
        IsBusy = false;
    }

    public ICommand ClearAllCommand => new Command(async () =>
    {
        // The alert returns true only for OK, so Cancel leaves the favourites untouched.
        if (await _navigationService.DisplayAlert(GetLocalizedString("ClearFavouritesTitle"), GetLocalizedString("ClearFavouritesMessage"), "OK", GetLocalizedString("OptionsDialogCancel", "Cancel")))
        {
            await _databaseService.ClearFavourites();
            await LoadFavourites();
        }
    });

    public ICommand DeleteCommand => new Command<Favourite>(async (favourite) => await Delete(favourite));

    /// <summary>
    /// Searches by plate, or by VIN when the favourite has no plate.
    /// </summary>
    public ICommand NavigateToSearchResultCommand => new Command<Favourite>(async (favourite) => await SearchAgain(favourite.PlateNumber, favourite.VIN));

    public ICommand ShowPopupCommand => new Command<Favourite>(async (favourite) =>
    {
        // Waits for the popup to close; a None action does nothing.
        var action = await _navigationService.NavigateToFavouritesPopup(favourite);
        if (action == FavouriteMenuAction.Search)
        {
            await SearchAgain(favourite.PlateNumber, favourite.VIN);
        }
        else if (action == FavouriteMenuAction.Delete)
        {
            await Delete(favourite);
        }
    });

    /// <summary>
    /// Reloads from the database instead of removing the item from the collection, so the list and
    /// its empty state follow what is stored.
    /// </summary>
    private async Task Delete(Favourite favourite)
    {
        await _databaseService.DeleteFavourite(favourite);
        await LoadFavourites();
    }
}
