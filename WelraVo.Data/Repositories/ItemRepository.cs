using Dommel;

using WelraVo.Data.Model;
using WelraVo.Data.Repositories.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace WelraVo.Data.Repositories
{
    public class ItemRepository : GenericRepository<Item>
    {



        /// <summary>
        /// Loads items joined to ItemLinha, and for each row fetches the Linha with its Grupo in an
        /// extra query. Filtering then happens in memory, and blocks, outlets, diameter types,
        /// sub-items and ItemLinha are filled on the result.
        /// </summary>
        public override IEnumerable<Item> GetAll(Expression<Func<Item, bool>> predicate = null)
        {
            using (var db = new DbSession())
            {

                var data = db.Connection.GetAll<Item, ItemLinha, Item>((item, itemlinha) =>
                {

                    item.ItemLinha = itemlinha;

                    if (itemlinha != null)
                    {
                        item.ItemLinha.Linha = db.Connection.Get<Linha, Grupo, Linha>(itemlinha.IdLinha, (ln, gr) =>
                        {
                            ln.Grupo = gr;
                            return ln;
                        });
                    }

                    return item;
                });

                if (predicate != null)
                    data = data.Where(predicate.Compile());


                //get itensOutLets
                GetItensRelationship(db, data);

                return data;

            }
        }

        /// <summary>
        /// GetById loads the bare item and then fills the same relationships as GetAll.
        /// </summary>
        public override Item GetById(long id)
        {

            if (id == 0)
                return null;

            using (var db = new DbSession())
            {

                var item = db.Connection.Get<Item>(id);

                //DiametroTipos
                if (item != null)
                    GetItensRelationship(db, new List<Item> { item });

                return item;
            }


        }

        /// <summary>
        /// Fills Blocos with their Saidas, DiametroTipos, SubItems and ItemLinha for each item. All items use
        /// the same connection, which takes one query at a time, so items and blocks are read in turn.
        /// </summary>
        private void GetItensRelationship(DbSession db, IEnumerable<Item> items)
        {
            items.ToList().ForEach(item =>
            {

                //Blocos
                var blocos = db.Connection.Select<Bloco>(x => x.IdItem == item.Id);
                // Blocos, Saidas and DiametroTipos are assigned only when rows exist, so an item
                // without any keeps whatever value the property already had.
                if (blocos != null && blocos.Count() > 0)
                {
                    item.Blocos = blocos.ToList();


                    item.Blocos.ForEach(
                        (Bloco bl) =>
                        {
                            var saidas = db.Connection.Select<Saida>(s => s.IdBloco == bl.Id);

                            if (saidas != null && saidas.Count() > 0)
                            {
                                bl.Saidas = saidas.ToList();
                            }
                            return;
                        });

                }

                //DiametroTipos
                var diametroTipos = db.Connection.GetAll<ItemDiametroTipo, DiametroTipo, ItemDiametroTipo>((dn, dnt) =>
                {

                    dn.DiametroTipo = dnt;

                    return dn;


                }).Where(x => x.IdItem == item.Id);

                if (diametroTipos != null && diametroTipos.Count() > 0)
                {
                    // Only the joined DiametroTipo of each link is kept, one per matching row.
                    item.DiametroTipos = diametroTipos.Select(x => x.DiametroTipo).ToList();
                }

                //SubItems
                var subItems = db.Connection.Select<SubItem>(x => x.IdItem == item.Id);
                if (subItems != null && subItems.Count() > 0)
                {
                    item.SubItems = subItems.ToList();
                }

                //Get itemlinha
                var itemlinha = item.ItemLinha ?? new ItemLinhaRepository().GetById(item.IdItemLinha);

                if (itemlinha != null)
                {
                    item.ItemLinha = itemlinha;
                }

            });

        }

    }
}
