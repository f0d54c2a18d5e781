/*
 * Generic async store contract for IPersistable entities with a parameterless constructor. One set
 * of calls uses expression predicates and raw query strings that return counts; a second set takes
 * plain delegates and returns the item it touched. Upsert accepts any IPersistable rather than T.
 */
using System.Linq.Expressions;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Database
{
    public interface IRepository<T> where T : class, IPersistable, new()
    {
        Task InitializeAsync();
        Task<IEnumerable<T>> GetAllAsync();
        Task<T> GetByIdAsync(int id);
        Task AddAsync(T entity);
        Task UpdateAsync(T entity);
        Task DeleteAsync(T entity);
        Task DeleteAllAsync();
        Task<T> GetAsync(Expression<Func<T, bool>> predicate);
        Task<int> ExecuteAsync(string query, params object[] parameters);
        Task<int> ScalarAsync(string query, params object[] parameters);

        Task<IEnumerable<T>> All();
        Task<IEnumerable<T>> FindAsync(Func<T, bool> predicate);
        Task<T> Get(Func<T, bool> predicate);
        Task<T> Update(T item);
        Task<T> Upsert(IPersistable item);
        Task Delete(T item);
        Task DeleteAll();
        Task<T> Add(T item);
    }
}
