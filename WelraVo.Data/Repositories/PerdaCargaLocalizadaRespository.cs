/*
 * Exposes only the inherited GenericRepository operations for PerdaCargaLocalizada, with nothing
 * added.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class PerdaCargaLocalizadaRespository : GenericRepository<PerdaCargaLocalizada>
    {
        public PerdaCargaLocalizadaRespository() : base() { }
    }
}
