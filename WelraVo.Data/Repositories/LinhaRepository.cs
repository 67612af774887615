/*
 * Loads Linha rows with their Grupo filled in through Dommel's two-type multi-mapping. Each call
 * opens its own DbSession, and the using block disposes it when the method returns. GetById skips
 * the database for id zero.
 */
using Dapper;
using WelraVo.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace WelraVo.Data.Repositories
{
    public class LinhaRepository : GenericRepository<Linha>
    {
        public override IEnumerable<Linha> GetAll(Expression<Func<Linha, bool>> predicate = null)
        {
            using (var db = new DbSession())
            {
                if (predicate == null)
                {
                    // The mapping lambda runs once per joined row. It attaches the Grupo to its
                    // Linha and returns that Linha as the result item.
                    return Dommel.DommelMapper.GetAll<Linha, Grupo, Linha>(db.Connection, (linha, grupo) =>
                    {
                        linha.Grupo = grupo;
                        return linha;
                    });
                }
                else
                {
                    // The compiled predicate filters in memory after the query, not in SQL, so
                    // every Linha is still fetched.
                    return Dommel.DommelMapper.GetAll<Linha, Grupo, Linha>(db.Connection, (linha, grupo) =>
                    {
                        linha.Grupo = grupo;
                        return linha;
                    }).Where(predicate.Compile());
                }
            }
        }

        public override Linha GetById(long id)
        {
            // An id of zero returns null without opening a connection. Negative ids still reach
            // the query.
            if (id == 0) return null;

            using (var db = new DbSession())
            {
                return Dommel.DommelMapper.Get<Linha, Grupo, Linha>(db.Connection, id, (linha, grupo) =>
                {
                    linha.Grupo = grupo;
                    return linha;
                });
            }
        }
    }
}
