/*
 * Gives callers data access over one SQLite-net table per entity type, and forwards every call to
 * the async connection passed into the constructor. InitializeAsync creates the table when it is
 * missing, so it has to run before queries against a new database. The short-named wrappers (All,
 * Get, Update, Add, Delete, DeleteAll) delegate to the Async methods. Where they return the
 * entity, they hand back the same instance they were given.
 */
using System.Linq.Expressions;
using GARDANIA.RegoCheck.Core.Models;
using SQLite;

namespace GARDANIA.RegoCheck.Core.Database
{
    /// <summary>
    /// IRepository over one table of a shared SQLite-net connection. The Func predicates are
    /// applied in memory to the whole table; the Expression predicate is turned into SQL.
    /// </summary>
    public class SQLiteRepository<T> : IRepository<T> where T : class, IPersistable, new()
    {
        /// <summary>
        /// This class never opens or closes the connection, so its lifetime belongs to whoever
        /// passes it in.
        /// </summary>
        private readonly SQLiteAsyncConnection _connection;

        public SQLiteRepository(SQLiteAsyncConnection connection)
        {
            _connection = connection;
        }

        public Task InitializeAsync() => _connection.CreateTableAsync<T>();

        public async Task<IEnumerable<T>> GetAllAsync() => await _connection.Table<T>().ToListAsync();

        /// <summary>
        /// Looks up by primary key; sqlite-net's FindAsync gives null rather than throwing when no
        /// row matches.
        /// </summary>
        public Task<T> GetByIdAsync(int id) => _connection.FindAsync<T>(id);

        public Task AddAsync(T entity) => _connection.InsertAsync(entity);

        public Task UpdateAsync(T entity) => _connection.UpdateAsync(entity);

        public Task DeleteAsync(T entity) => _connection.DeleteAsync(entity);

        public Task DeleteAllAsync() => _connection.DeleteAllAsync<T>();

        /// <summary>
        /// The expression is translated to SQL, so it may use only members and operators sqlite-net
        /// can map; the first match or null comes back.
        /// </summary>
        public Task<T> GetAsync(Expression<Func<T, bool>> predicate) => _connection.FindAsync(predicate);

        public Task<int> ExecuteAsync(string query, params object[] parameters) => _connection.ExecuteAsync(query, parameters);

        /// <summary>
        /// Reads the first column of the first row as an int, as for a SELECT COUNT(*) query.
        /// </summary>
        public Task<int> ScalarAsync(string query, params object[] parameters) => _connection.ExecuteScalarAsync<int>(query, parameters);

        public Task<IEnumerable<T>> All() => GetAllAsync();

        /// <summary>
        /// The filtered rows are copied to a list, so enumerating the result later does not run the
        /// predicate again.
        /// </summary>
        public async Task<IEnumerable<T>> FindAsync(Func<T, bool> predicate) => (await GetAllAsync()).Where(predicate).ToList();

        /// <summary>
        /// Gives null when no row matches, the default for a reference type.
        /// </summary>
        public async Task<T> Get(Func<T, bool> predicate) => (await GetAllAsync()).FirstOrDefault(predicate);

        public async Task<T> Update(T item)
        {
            await UpdateAsync(item);
            return item;
        }

        /// <summary>
        /// Inserts an item that has no Id yet and updates one that has.
        /// </summary>
        public async Task<T> Upsert(IPersistable item)
        {
            // Id 0 counts as never saved, and any other value goes to UpdateAsync, so an unsaved
            // item given a non-zero Id is updated, not inserted.
            if (item.Id == 0)
            {
                await _connection.InsertAsync(item);
            }
            else
            {
                await _connection.UpdateAsync(item);
            }
            // Null when the item is an IPersistable of a type other than T, even though it was
            // still written to the table of its own runtime type.
            return item as T;
        }

        public Task Delete(T item) => DeleteAsync(item);

        public Task DeleteAll() => DeleteAllAsync();

        public async Task<T> Add(T item)
        {
            await AddAsync(item);
            return item;
        }
    }
}
