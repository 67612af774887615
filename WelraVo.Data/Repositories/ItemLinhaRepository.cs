/*
 * Loads ItemLinha rows joined to their Linha through Dommel's multi-mapping, then fills each
 * Linha's Grupo with a separate Get on the same open connection. GetAll and GetById differ from
 * the base class, as noted below.
 */
using Dommel;

using WelraVo.Data.Model;
using WelraVo.Data.Repositories.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace WelraVo.Data.Repositories
{
    public class ItemLinhaRepository : GenericRepository<ItemLinha>
    {


        public override IEnumerable<ItemLinha> GetAll(Expression<Func<ItemLinha, bool>> predicate = null)
        {
            using (var db = new DbSession())
            {

                var data = db.Connection.GetAll<ItemLinha, Linha, ItemLinha>((item, linha) =>
                 {
                     item.Linha = linha;

                     if (linha != null)
                     {
                         item.Linha.Grupo = db.Connection.Get<Grupo>(linha.IdGrupo);
                     }

                     return item;
                 });

                // The predicate is compiled and applied in memory after every joined row has been
                // read, rather than being turned into SQL.
                if (predicate != null)
                    data = data.Where(predicate.Compile());

                return data;
            }
        }

        public override ItemLinha GetById(long id)
        {

            // Only 0 short-circuits here; unlike the base GetById, a negative id still goes to the
            // query.
            if (id == 0)
                return null;

            using (var db = new DbSession())
            {
                return db.Connection.Get<ItemLinha, Linha, ItemLinha>(id,
                (item, linha) =>
                {
                    item.Linha = linha;

                    if (linha != null)
                        item.Linha.Grupo = db.Connection.Get<Grupo>(linha.IdGrupo);

                    return item;
                });
            }
        }
    }
}
