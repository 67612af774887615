/*
 * Adds a bulk delete of every ItemDiametroTipo link belonging to one item.
 */
using Dommel;

using WelraVo.Data.Model;

using System.Linq;

namespace WelraVo.Data.Repositories
{
    public class ItemDiametroTipoRepository : GenericRepository<ItemDiametroTipo>
    {



        public bool DeleteByIdItem(long idItem)
        {

            if (idItem <= 0)
                return false;

            using (var db = new DbSession())
            {
                // Reads every link and filters by IdItem in memory before deleting each match.
                var entities = db.Connection.GetAll<ItemDiametroTipo>().Where(x => x.IdItem == idItem);

                foreach (var entity in entities)
                {
                    db.Connection.Delete(entity);
                }

                // Returns true even when no row matched.
                return true;
            }
        }

    }
}
