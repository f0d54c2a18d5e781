/*
 * Storage operations for favourites, search history and viewed app messages, built on the
 * Favourite, SearchTerm and AppMessage models. IsFavourite matches on plate and VIN strings, and
 * AddOrRemoveFavourite takes a SearchResult directly. GetRepository hands out the generic
 * IRepository for any IPersistable type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARDANIA.RegoCheck.Core.Database;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Services
{
    public interface IDatabaseService
    {
        Task<bool> IsFavourite(string plateNumber, string vinNumber);
        Task AddOrRemoveFavourite(SearchResult searchResult);
        Task<List<Favourite>> GetFavourites();
        Task<List<SearchTerm>> GetSearchTerms();
        Task CleanupSearchTerms();
        Task DeleteFavourite(Favourite favourite);
        Task ClearSearchTerms();
        Task ClearFavourites();
        Task AddOrUpdateSearchTerm(SearchTerm searchTerm);
        Task<List<AppMessageView>> GetAppMessageViews();
        Task AddOrUpdateAppMessageView(AppMessage appMessage);
        IRepository<T> GetRepository<T>() where T : class, IPersistable, new();
        Task DeleteSearchTerm(SearchTerm searchTerm);
    }
}
