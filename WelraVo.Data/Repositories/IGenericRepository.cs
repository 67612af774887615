/*
 * Declares add, update, delete, count and lookup operations for any entity class that exposes a
 * long Id through IEntityId.
 */
using WelraVo.Data.Repositories.Interfaces;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace WelraVo.Data.Repositories
{
    public interface IGenericRepository<T> where T : class, IEntityId
    {
        /// <summary>
        /// Overloads taking a collection return an int, while single-entity overloads return a
        /// bool.
        /// </summary>
        int Add(IEnumerable<T> entities);

        bool Add(T entity);

        int AddOrUpdate(IEnumerable<T> entities);

        bool AddOrUpdate(T entity);

        bool Any();

        bool Any(Expression<System.Func<T, bool>> predicate);

        long Count();

        long Count(Expression<System.Func<T, bool>> predicate);

        /// <summary>
        /// Deletion by key accepts both int and long ids, alongside the long Id that IEntityId
        /// declares.
        /// </summary>
        int Delete(IEnumerable<int> ids);

        int Delete(IEnumerable<long> ids);

        bool Delete(int id);

        bool Delete(long id);

        bool Delete(T entity);

        /// <summary>
        /// The predicate defaults to null, so GetAll can be called with no filter.
        /// </summary>
        IEnumerable<T> GetAll(Expression<System.Func<T, bool>> predicate = null);

        T GetById(int id);

        T GetById(long id);

        int Update(IEnumerable<T> entities);

        bool Update(T entity);
    }
}
