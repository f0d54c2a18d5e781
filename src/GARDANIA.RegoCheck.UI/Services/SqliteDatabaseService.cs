/*
 * Stores search history, favourites and message-view records in a local SQLite database. The
 * constructor opens one connection at a document path, creates a table for each concrete
 * IPersistable class, and trims search history before it returns. Each public method then wraps
 * that shared connection in a fresh SQLiteRepository. Search terms and favourites are matched on
 * their plate and VIN pair, and every matching row is updated or deleted, so duplicate rows are
 * handled too.
 */
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.Models;
using SQLite;
using GARDANIA.RegoCheck.Core;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime;
using System.Threading.Tasks;
using GARDANIA.RegoCheck.Core.Database;

namespace GARDANIA.RegoCheck.UI.Services
{
    internal class SqliteDatabaseService : Core.Services.IDatabaseService, IDisposable
    {
        private readonly SQLiteAsyncConnection _sqlConnection;
        private readonly AppConfig _config;

        public SqliteDatabaseService(AppConfig config, ITelemetryService telemetryService, IAppService appService)
        {
            _config = config;
            try
            {
                var dbPath = appService.GetDocumentPath(config.Settings.AppDbName);
                // The second argument makes sqlite-net store DateTime values as ticks, so ordering
                // by SearchedDate sorts them chronologically.
                _sqlConnection = new SQLiteAsyncConnection(dbPath, true);
                // The constructor waits until the tables exist and the history is trimmed, off the
                // main thread, so its errors reach the catch below.
                Task.Run(InitializeDatabase).GetAwaiter().GetResult();

            }
            catch (Exception ex)
            {
                // The error goes to telemetry, then callers get a plain Exception that carries
                // only the original message.
                telemetryService.TrackError(ex, null);
                throw new Exception(ex.Message);
            }
        }
        private async Task InitializeDatabase()
        {
            //get all classes that implement IPersistable
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(IPersistable));
            // Only types in the assembly that defines IPersistable are scanned, and interfaces and
            // abstract classes are skipped because they cannot map to a table.
            var persistableTypes = assembly.GetTypes()
                .Where(t => typeof(IPersistable).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                .ToList();

            foreach (var type in persistableTypes)
            {
                // CreateTableAsync creates the table if it is absent, so this is safe to run on
                // every start against an existing database.
                await _sqlConnection.CreateTableAsync(type);
            }

            // This must follow the table creation because the DELETE needs the SearchTerm table to
            // exist.
            await CleanupSearchTerms();
        }
        /// <summary>
        /// The repository holds only the connection, so a new one per call adds no separate state.
        /// </summary>
        public IRepository<T> GetRepository<T>() where T : class, IPersistable, new()
        {
            // Return a generic SQLite repository
            return new SQLiteRepository<T>(_sqlConnection);
        }

        public void Dispose()
        {
            if (_sqlConnection != null)
            {
                // Blocks until the connection has closed.
                _sqlConnection.CloseAsync().Wait();
            }
        }

        public async Task CleanupSearchTerms()
        {
            var searchRepository = GetRepository<SearchTerm>();
            // Keeps the 20 rows with the newest SearchedDate and deletes the rest. For example, 23
            // stored terms lose their 3 oldest, and 15 terms lose none.
            await searchRepository.ExecuteAsync("Delete FROM SearchTerm where Id not in (select Id from SearchTerm order by SearchedDate desc limit 20)");
        }

        public async Task ClearSearchTerms()
        {
            var searchRepository = GetRepository<SearchTerm>();
            await searchRepository.ExecuteAsync("Delete FROM SearchTerm");
        }

        public async Task<List<SearchTerm>> GetSearchTerms()
        {
            var searchRepository = GetRepository<SearchTerm>();
            var searchTerms = await searchRepository.GetAllAsync();
            return searchTerms.ToList();
        }

        public async Task AddOrUpdateSearchTerm(SearchTerm searchTerm)
        {
            var searchRepository = GetRepository<SearchTerm>();
            // Matches on both Plate and VIN, so the same plate with a different VIN counts as a
            // separate entry.
            var existingSearchTerm = await searchRepository.FindAsync(s => s.Plate == searchTerm.Plate && s.VIN == searchTerm.VIN);

            // For a match, only SearchedDate and UpdateDate are copied from the incoming term, and
            // its other fields are not saved. With no match, the incoming object is inserted as it
            // is.
            if (existingSearchTerm.Any())
            {
                foreach (var term in existingSearchTerm)
                {
                    term.SearchedDate = searchTerm.SearchedDate;
                    term.UpdateDate = searchTerm.UpdateDate;
                    await searchRepository.UpdateAsync(term);
                }
            }
            else
            {
                await searchRepository.AddAsync(searchTerm);
            }
        }

        public async Task DeleteSearchTerm(SearchTerm searchTerm)
        {
            var searchRepository = GetRepository<SearchTerm>();
            // Every row with the same plate and VIN is removed, not just the passed instance. If
            // nothing matches, this does nothing.
            var existingSearchTerm = await searchRepository.FindAsync(s => s.Plate == searchTerm.Plate && s.VIN == searchTerm.VIN);

            if (existingSearchTerm.Any())
            {
                foreach (var term in existingSearchTerm)
                {
                    await searchRepository.DeleteAsync(term);
                }
            }
        }

        public async Task<bool> IsFavourite(string plateNumber, string vinNumber)
        {
            var favouriteRepository = GetRepository<Favourite>();
            var result = await favouriteRepository.FindAsync(f => f.PlateNumber == plateNumber && f.VIN == vinNumber);
            // True when at least one favourite has this exact plate and VIN pair.
            return result.Any();

        }

        public async Task<List<Favourite>> GetFavourites()
        {
            var favouriteRepository = GetRepository<Favourite>();
            var favs = await favouriteRepository.GetAllAsync();
            return favs.ToList();
        }

        public async Task DeleteFavourite(Favourite favourite)
        {
            var favouriteRepository = GetRepository<Favourite>();
            // Deletes by plate and VIN rather than by the object's own key, so all duplicates go
            // together.
            var result = await favouriteRepository.FindAsync(f => f.PlateNumber == favourite.PlateNumber && f.VIN == favourite.VIN);
            if (result.Any())
            {
                foreach (var fav in result)
                {
                    await favouriteRepository.DeleteAsync(fav);
                }
            }
        }

        public async Task ClearFavourites()
        {
            var searchRepository = GetRepository<Favourite>();
            await searchRepository.ExecuteAsync("Delete FROM Favourite");
        }

        public async Task AddOrRemoveFavourite(SearchResult searchResult)
        {
            var favouriteRepository = GetRepository<Favourite>();
            // Acts as a toggle: an existing favourite is removed, and otherwise a new one is
            // added.
            var favourite = await favouriteRepository.FindAsync(f => f.PlateNumber == searchResult.PlateNumber && f.VIN == searchResult.VIN);
            if (favourite.Any())
            {
                foreach (var fav in favourite)
                {
                    await favouriteRepository.DeleteAsync(fav);
                }
            }
            else
            {
                // The new favourite gets the current local time for both dates and a fresh GUID
                // string as its ItemGuid.
                await favouriteRepository.AddAsync(new Favourite
                {
                    PlateNumber = searchResult.PlateNumber,
                    VIN = searchResult.VIN,
                    VINSINHINLabel = searchResult.VINSINHINLabel,
                    FavouritedDate = DateTime.Now,
                    UpdateDate = DateTime.Now,
                    Description = searchResult.Description,
                    ItemGuid = Guid.NewGuid().ToString()
                });
            }
        }

        public async Task<List<AppMessageView>> GetAppMessageViews()
        {
            var appMessageViewRepository = GetRepository<AppMessageView>();
            var appMessageViews = await appMessageViewRepository.GetAllAsync();
            return appMessageViews.ToList();
        }

        public async Task AddOrUpdateAppMessageView(AppMessage appMessage)
        {
            var appMessageViewRepository = GetRepository<AppMessageView>();
            // Views are keyed by the message Id. For an existing view only UpdateDate is
            // refreshed, and otherwise one view row is created.
            var appMessageView = await appMessageViewRepository.FindAsync(f => f.MessageId == appMessage.Id);
            if (appMessageView.Any())
            {
                foreach (var view in appMessageView)
                {
                    view.UpdateDate = DateTime.Now;
                    await appMessageViewRepository.UpdateAsync(view);
                }
            }
            else
            {
                await appMessageViewRepository.AddAsync(new AppMessageView
                {
                    MessageId = appMessage.Id,
                    UpdateDate = DateTime.Now
                });
            }            
        }
    }
}
