/*
 * Exposes only the inherited GenericRepository operations for RamalVentilacaoSemVaso, with nothing
 * added.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class RamalVentilacaoSemVasoRepository : GenericRepository<RamalVentilacaoSemVaso>
    {
        public RamalVentilacaoSemVasoRepository() { }
    }
}
