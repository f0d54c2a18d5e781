/*
 * Action value returned by INavigationService's favourites popup.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public enum FavouriteMenuAction
    {
        None, Search, Delete
    }
}
