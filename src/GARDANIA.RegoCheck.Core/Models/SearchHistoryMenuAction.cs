/*
 * Action value returned by INavigationService's search history popup.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public enum SearchHistoryMenuAction
    {
        None, Search, Delete
    }
}
