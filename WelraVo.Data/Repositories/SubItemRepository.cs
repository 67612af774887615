/*
 * Adds a bulk delete of SubItem rows by item id, run on one DbSession.
 */
using WelraVo.Data.Model;
using System.Linq;

namespace WelraVo.Data.Repositories
{
    public class SubItemRepository : GenericRepository<SubItem>
    {
        public bool DeleteByIdItem(long idItem)
        {
            // Ids of zero or below return false before any query.
            if (idItem <= 0) return false;

            using (var db = new DbSession())
            {
                // Every SubItem is fetched and filtered in memory, then the matches are deleted
                // one by one. The result is true even with zero matches.
                var subItensByIdItem = Dommel.DommelMapper.GetAll<SubItem>(db.Connection).Where(x => x.IdItem == idItem);
                foreach (var subItem in subItensByIdItem)
                {
                    Dommel.DommelMapper.Delete(db.Connection, subItem);
                }

                return true;
            }
        }
    }
}
