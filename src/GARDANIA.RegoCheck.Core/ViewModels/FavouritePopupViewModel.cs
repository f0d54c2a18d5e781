/*
 * Backs the popup opened for one favourite. It shows the favourite's title and offers view, delete
 * and cancel. Each command raises ClosePopup with a FavouriteMenuAction, so the code showing the
 * popup must subscribe to learn the choice.
 */
using System.Windows.Input;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The favourite's menu popup; each choice closes it through ClosePopup with its action.
/// </summary>
public class FavouritePopupViewModel : BaseViewModel
{
    public FavouritePopupViewModel() : base("")
    {
    }

    /// <summary>
    /// Raised once per tap with the chosen action; nothing here closes the view, so the subscriber
    /// does that.
    /// </summary>
    public event EventHandler<FavouriteMenuEventArgs> ClosePopup;

    public Favourite Favourite { get; set; }

    public string Heading => GetLocalizedString("FavouritePopupHeading");

    /// <summary>
    /// A fixed English title, unlike the localized heading and delete texts.
    /// </summary>
    public string ViewFavouriteMenuTitle => "View";

    public string ViewFavouriteListTitle => Favourite?.Title;

    public string DeleteFavouriteMenuTitle => GetLocalizedString("FavouritesPopupDeleteTitle");

    public string DeleteFavouriteListTitle => GetLocalizedString("FavouritePopupDeleteMessage");

    public ICommand ViewFavouriteCommand => new Command(() => Close(FavouriteMenuAction.Search));

    public ICommand DeleteFavouriteCommand => new Command(() => Close(FavouriteMenuAction.Delete));

    public ICommand CancelCommand => new Command(() => Close(FavouriteMenuAction.None));

    private void Close(FavouriteMenuAction action)
    {
        // With no subscriber the tap has no effect.
        ClosePopup?.Invoke(this, new FavouriteMenuEventArgs { Action = action });
    }
}
