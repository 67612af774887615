/*
 * Deletes every Bloco row that belongs to a given item.
 */
using Dommel;
using WelraVo.Data.Model;
using WelraVo.Data.Repositories;
using System.Linq;

namespace WelraVo.Data.Repositories
{
    public class BlocoRepository : GenericRepository<Bloco>
    {
        public bool DeleteByIdItem(long idItem)
        {
            // Ids of zero or less return false without opening the database; otherwise the result
            // is true even when nothing matched.
            if (idItem <= 0)
            {
                return false;
            }

            using (var connection = new DbSession())
            {
                // All blocks are loaded and filtered in memory, then deleted one at a time.
                foreach (var item in connection.Connection.GetAll<Bloco>().Where(x => x.IdItem == idItem))
                {
                    connection.Connection.Delete<Bloco>(item);
                }

                return true;
            }
        }
    }
}
