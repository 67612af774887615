/*
 * Implements CRUD for any entity with a long Id on top of Dommel's connection extensions, opening
 * a fresh DbSession for each call and disposing it before returning. The single-entity and int-id
 * overloads check their argument, then delegate to the virtual collection or long-id overloads, so
 * a subclass that overrides those also changes the single-entity paths. Inserts write the
 * generated key back into Id, and AddOrUpdate later uses that value to choose between update and
 * insert.
 */
using Dommel;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Repositories
{

    public abstract class GenericRepository<T> : IGenericRepository<T> where T : class, IEntityId
    {

        protected GenericRepository()
        {


        }

        public bool Add(T entity)
        {

            if (entity == null)
                return false;


            // With a one-element list, the batch Add returns 1 unless it throws, so this is true
            // whenever no exception occurs.
            return this.Add(new List<T> { entity }) > 0; // Exeucta o metodo de inserir em serie;
        }

        public virtual int Add(IEnumerable<T> entities)
        {
            if (entities == null || entities.Count() == 0)
                return 0;

            using (var db = new DbSession())
            {
                int result = 0;

                foreach (var entity in entities)
                {
                    // The counter rises before Insert, so the result is the number of entities
                    // attempted, not the number that produced a key; AddOrUpdate counts only
                    // positive keys.
                    result++;
                    entity.Id = (long)db.Connection.Insert(entity);
                }

                return result;
            }
        }

        public bool AddOrUpdate(T entity)
        {
            if (entity == null)
                return false;

            return this.AddOrUpdate(new List<T> { entity }) > 0; // Exeucta o metodo de Add or Update em serie;
        }

        public virtual int AddOrUpdate(IEnumerable<T> entities)
        {
            if (entities == null || entities.Count() == 0)
                return 0;

            using (var db = new DbSession())
            {

                int result = 0;
                foreach (var entity in entities)
                {
                    // An Id above zero is treated as an existing row and updated; 0 or a negative
                    // Id leads to an insert, and a positive new key then replaces it.
                    if (entity.Id > 0)
                    {
                        var isUpdated = db.Connection.Update(entity);

                        // Only updates that Dommel reports as applied are counted, so an entity
                        // whose row no longer exists adds nothing to the result.
                        if (isUpdated)
                            result++;
                    }

                    else
                    {

                        long id = (long)db.Connection.Insert(entity);

                        // Id is overwritten only when the returned key is positive; otherwise the
                        // entity keeps its Id of 0 or below and is not counted.
                        if (id > 0)
                        {
                            result++;
                            entity.Id = id;
                        }
                    }
                }

                return result;

            }
        }

        public bool Any()
        {
            using (var db = new DbSession())
            {
                return db.Connection.Any<T>();
            }
        }

        public bool Any(Expression<Func<T, bool>> predicate)
        {

            using (var db = new DbSession())
            {
                return db.Connection.Any<T>(predicate);
            }

        }

        public long Count()
        {
            using (var db = new DbSession())
            {
                return db.Connection.Count<T>();
            }
        }

        public long Count(Expression<Func<T, bool>> predicate)
        {

            using (var db = new DbSession())
            {
                return db.Connection.Count<T>(predicate);
            }

        }

        public bool Delete(int id)
        {
            if (id <= 0)
                return false;

            return this.Delete((long)id);
        }

        /// <summary>
        /// Loads the row first and deletes only what was found, so a missing id returns false
        /// without issuing a delete.
        /// </summary>
        public virtual bool Delete(long id)
        {
            if (id <= 0)
                return false;

            using (var db = new DbSession())
            {
                var entity = db.Connection.Get<T>(id);

                if (entity != null)
                {
                    return db.Connection.Delete(entity);
                }

                return false;
            }

        }


        public bool Delete(T entity)
        {
            if (entity == null)
                return false;

            // Only the Id is used, so an unsaved entity with Id 0 returns false.
            return this.Delete(entity.Id);

        }

        /// <summary>
        /// Each id goes through Delete(int) to the virtual Delete(long), which opens its own
        /// session. The result counts ids whose row was found and deleted, so a repeated id counts
        /// once.
        /// </summary>
        public virtual int Delete(IEnumerable<int> ids)
        {
            if (ids == null || ids.Count() == 0)
                return 0;

            using (var db = new DbSession())
            {

                int result = 0;
                foreach (var id in ids)
                {
                    if (this.Delete(id))
                        result++;
                }

                return result;

            }
        }

        public virtual int Delete(IEnumerable<long> ids)
        {
            if (ids == null || ids.Count() == 0)
                return 0;

            using (var db = new DbSession())
            {

                int result = 0;
                foreach (var id in ids)
                {
                    if (this.Delete(id))
                        result++;
                }

                return result;

            }
        }

        public virtual IEnumerable<T> GetAll(Expression<Func<T, bool>> predicate = null)
        {

            using (var db = new DbSession())
            {

                // A null predicate reads the whole table; otherwise Dommel's Select turns the
                // expression into a filtered query.
                if (predicate == null)
                    return db.Connection.GetAll<T>();
                else
                    return db.Connection.Select(predicate);
            }
        }

        public T GetById(int id)
        {
            // T is constrained to class, so default(T) is null for ids of 0 or below.
            if (id <= 0)
                return default(T);

            return this.GetById((long)id);
        }

        public virtual T GetById(long id)
        {
            if (id <= 0)
                return default(T);

            using (var db = new DbSession())
            {

                return db.Connection.Get<T>(id);
            }
        }

        public bool Update(T entity)
        {
            if (entity == null)
                return false;

            return this.Update(new List<T> { entity }) > 0;

        }

        public virtual int Update(IEnumerable<T> entities)
        {

            if (entities == null || entities.Count() == 0)
                return 0;

            using (var db = new DbSession())
            {
                int result = 0;

                foreach (var entity in entities)
                {
                    var isUpdated = db.Connection.Update(entity);

                    if (isUpdated)
                        result++;
                }

                return result;
            }
        }
    }
}
