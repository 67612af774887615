/*
 * Adds a bulk delete of Saida rows by block id, run on one DbSession.
 */
using WelraVo.Data.Model;
using System.Linq;

namespace WelraVo.Data.Repositories
{
    public class SaidaRepository : GenericRepository<Saida>
    {
        public bool DeleteByIdBloco(long idBloco)
        {
            // Ids of zero or below return false before any query.
            if (idBloco <= 0) return false;

            using (var db = new DbSession())
            {
                // All Saida rows are loaded and filtered in memory, then each match is deleted
                // separately. True is returned even when nothing matched.
                var saidasByIdBloco = Dommel.DommelMapper.GetAll<Saida>(db.Connection).Where(x => x.IdBloco == idBloco);
                foreach (var saida in saidasByIdBloco)
                {
                    Dommel.DommelMapper.Delete(db.Connection, saida);
                }

                return true;
            }
        }
    }
}
